using UnityEngine;

/// <summary>
/// The free cash countdown. While triger is false, remaningTime counts down in seconds; at 0 triger
/// is set and remaningTime starts over from waitTime. Clearing triger starts the countdown again.
/// </summary>
public class Timer : MonoBehaviour {
	
	public float waitTime=300;
	public float remaningTime=300;
	public bool triger=false;
	
	void Update () {
		if(triger==false){
			remaningTime-=Time.deltaTime;
			if(remaningTime<=0){
				triger=true;
				remaningTime=waitTime;
			}
		}
	}
}
