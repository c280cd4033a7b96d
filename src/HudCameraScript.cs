using UnityEngine;

/// <summary>
/// The level's HUD on "Hud Camera". switchCameraFunction makes the next of cameras the active one.
/// </summary>
public class HudCameraScript : MonoBehaviour {
	
	public int lifes=1;
	public bool endPosition=false;
	public GameObject[] cameras;
	int currentCamera=0;
	
	public void switchCameraFunction(){
		cameras[currentCamera].SetActive(false);
		currentCamera=(currentCamera+1)%cameras.Length;
		cameras[currentCamera].SetActive(true);
	}
}
