using UnityEngine;

/// <summary>
/// Plays this object's AudioSource while enabled and stops it when disabled.
/// </summary>
public class SkidSound : MonoBehaviour {
	
	void OnEnable () {
		audio.Play();
	}
	void OnDisable () {
		audio.Stop();
	}
}
