using UnityEngine;

/// <summary>
/// Free cash countdown: while triger is false remaningTime falls; at 0 triger is set and it restarts.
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
