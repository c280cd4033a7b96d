using UnityEngine;

/// <summary>
/// The on-screen pedals on "Hud Camera": held from a press until the release, handed on every frame.
/// </summary>
public class TouchRace : MonoBehaviour {
	
	public GameObject raceButton;
	public GameObject brakeButton;
	public DriveScript driveScript;
	public bool isRacePressed=false;
	public bool isbrakePressed=false;
	RaycastHit hit;
	Ray myRay;
	
	void Update () {
		myRay = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(myRay, out hit)) {
			if(hit.collider.gameObject==raceButton){
				isRacePressed=true;
			}
			if(hit.collider.gameObject==brakeButton){
				isbrakePressed=true;
			}
		}
		if(Input.GetMouseButtonUp(0)){
			isRacePressed=false;
			isbrakePressed=false;
		}
		driveScript.accelerator=isRacePressed ? 1 : 0;
		if(isbrakePressed){
			driveScript.applyBreak();
		}else{
			driveScript.releaseBreak();
		}
	}
}
