// Small working replacement for the iTween tweening plug-in (not the plug-in): MoveTo slides the
// target's position.y to "y" over "time" seconds, frame by frame, with the back easings.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInBack, easeOutBack }
	public enum LoopType { none }
	const float overshoot = 1.70158f;
	float startY, endY, duration, elapsed;
	EaseType easeType;

	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.startY = target.transform.position.y;
		tween.endY = (float)args["y"];
		tween.duration = (float)args["time"];
		tween.easeType = (EaseType)args["easeType"];
		tween.elapsed = 0;
		tween.enabled = true;
	}

	void Update() {
		elapsed = Math.Min(elapsed + Time.deltaTime, duration);
		float t = elapsed / duration, eased;
		if (easeType == EaseType.easeInBack) {
			eased = t * t * ((overshoot + 1) * t - overshoot);
		} else {
			eased = 1 + (t - 1) * (t - 1) * ((overshoot + 1) * (t - 1) + overshoot);
		}
		var position = transform.position;
		transform.position = new Vector3(position.x, startY + (endY - startY) * eased, position.z);
		if (elapsed >= duration) enabled = false;
	}
}
