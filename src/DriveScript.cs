/*
 * Drives a wheeled vehicle through Unity WheelColliders. Each frame it turns the accelerator,
 * steer and brake fields into torque and steer angles. Those fields are set elsewhere, by device
 * tilt, or by the keyboard in the Windows editor. It also spins and turns the wheel meshes to
 * match. Trigger and collision handlers react to level objects: gates animate, targets advance the
 * "NextTarget" pref, and field zones toggle machine effects. Loading and selling zones run
 * coroutines that step the shared count shown on the percentage text; count reaching 100 going up
 * or 0 going down sets hudScript.endPosition.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class DriveScript : MonoBehaviour {
	
	/// <summary>
	/// Motor torque is accelerator times enginePower times engineStart. The editor keyboard path
	/// uses only enginePower.
	/// </summary>
	public float enginePower=30;
	public float engineStart=1;
	public GameObject target;
	public Transform[] wheels;
	public float power;
	public float brake;
	public float steer;
	public float maxSteer=25;
	public float busSpeed;
	public float divider=10;
	public bool raceOn=false;
	public float accelerator=0;
	public Vector3 centerOfMass;
	public GameObject percentage;
	/// <summary>
	/// The progress value shown on the percentage text. It starts at 1, or at 100 in levels 8 and
	/// 15, where Sell counts it down.
	/// </summary>
	int count=1;
	private RaycastHit hit ;
	private Ray myRay;	
	GameObject hudCameraObj;
	[HideInInspector]
	public HudCameraScript hudScript ;
	public AudioClip ignition ;
	public AudioClip idle ;
	RuntimePlatform Platform;
	GameObject gameplay;
	[HideInInspector]
	public TouchRace touchRaceScript;
	public string Machine;
	
	/// <summary>
	/// Needs a scene object named "Hud Camera" carrying TouchRace and HudCameraScript, because
	/// Update and the triggers use both references. Delay swaps the ignition clip for idle after
	/// 2.24 seconds.
	/// </summary>
	void Start () {
		audio.clip = ignition;
		audio.Play();
		StartCoroutine("Delay");
		Platform = Application.platform;
		hudCameraObj=GameObject.Find("Hud Camera");
		touchRaceScript=hudCameraObj.GetComponent<TouchRace>();
		hudScript = (HudCameraScript) hudCameraObj.GetComponent("HudCameraScript");
		if(PlayerPrefs.GetInt("Level")==8 || PlayerPrefs.GetInt("Level")==15){
			count=100;
		}
	}
	void Update () {
		// The center of mass is written every frame, so changing the field at runtime takes effect
		// on the next Update.
		GetComponent<Rigidbody>().centerOfMass = centerOfMass;
		Vector3 up = transform.TransformDirection(Vector3.up);
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		// Casts up to 300 units along the vehicle's own down axis. Landing on a LoadingPoint
		// clears both touch flags, bumps NextTarget and freezes the body by making it kinematic.
		// It then hides the point, shows child 1 of its parent and switches camera.
		if (Physics.Raycast (transform.position, -up, out hit,300)) {
			Debug.DrawLine(transform.position, hit.point, Color.red);
			if(hit.collider.gameObject.tag== "LoadingPoint"){
				touchRaceScript.isbrakePressed=false;
				touchRaceScript.isRacePressed=false;
				PlayerPrefs.SetInt("NextTarget",PlayerPrefs.GetInt("NextTarget")+1);
				gameObject.GetComponent<Rigidbody>().isKinematic=true;
				hit.collider.gameObject.SetActive(false);
				hit.collider.gameObject.transform.parent.GetChild(1).gameObject.SetActive(true);
				hudScript.switchCameraFunction();
			}
		}
		// Tilt replaces steer only when the "Tilt" pref is 1. In the Windows editor, keyboard axes
		// below override both steer and power.
		if(PlayerPrefs.GetInt("Tilt")==1){
			steer=Input.acceleration.x*maxSteer;
		}
		// This value is overwritten just below when running in the Windows editor.
		power=accelerator* enginePower*engineStart;
		if(Platform==RuntimePlatform.WindowsEditor){	
			power= Input.GetAxis("Vertical")* enginePower;
			steer= Input.GetAxis("Horizontal")*maxSteer;
			if(Input.GetKey(KeyCode.Space)){
				applyBreak();
			}else{
				releaseBreak();
			}
		}
		// Colliders 0 and 1 are the steered wheels. Meshes 8 and 9 get the same yaw so the visuals
		// match.
		GetCollider(0).steerAngle =steer;
		GetCollider(1).steerAngle =steer;
		getWheel(8).transform.localRotation=Quaternion.Euler(0, steer, 0);
		getWheel(9).transform.localRotation=Quaternion.Euler(0, steer, 0);
		
		// Braking overrides the accelerator: all four colliders brake and the driven wheels 2 and
		// 3 get zero motor torque.
		if(brake>0){
			GetCollider(0).brakeTorque=brake;
			GetCollider(1).brakeTorque=brake;
			GetCollider(2).brakeTorque=brake;
			GetCollider(3).brakeTorque=brake;
			GetCollider(2).motorTorque=0;
			GetCollider(3).motorTorque=0;
		}else{
			GetCollider(0).brakeTorque=0;
			GetCollider(1).brakeTorque=0;
			GetCollider(2).brakeTorque=0;
			GetCollider(3).brakeTorque=0;
			GetCollider(2).motorTorque=power;
			GetCollider(3).motorTorque=power;
		}
		// rpm times 6 is degrees per second (360/60), and times deltaTime gives this frame's turn.
		// For example, 100 rpm at a 0.02 s frame is 12 degrees. busSpeed keeps the raw rpm of
		// wheel 2.
		PlayerPrefs.SetFloat("Rotatespeed", GetCollider(3).rpm*6*Time.deltaTime);
		busSpeed= GetCollider(2).rpm;
		getWheel(4).transform.Rotate(GetCollider(2).rpm *6*Time.deltaTime, 0, 0);
		getWheel(5).transform.Rotate(GetCollider(2).rpm *6*Time.deltaTime, 0, 0);
		getWheel(6).transform.Rotate(GetCollider(2).rpm *6*Time.deltaTime, 0, 0);
		getWheel(7).transform.Rotate(GetCollider(2).rpm *6*Time.deltaTime, 0, 0);
	}
	public void applyBreak(){
		// Brake torque scales with mass, so a 2000 mass body gets 100.
		brake= rigidbody.mass*0.05f;
	}
	public void releaseBreak(){
		brake= 0;
	}
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag=="Hardle"){
			hudScript.lifes=0;
		}
	}
	/// <summary>
	/// The checks below are separate ifs, so one collider can match several of them by tag and
	/// name.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.collider.tag == "Gate"){
			other.collider.transform.GetChild(0).animation.Play("gateOpen");
			other.collider.transform.GetChild(1).animation.Play("GateOpen2");
		}
		if (other.collider.tag == "tar"){
			other.collider.gameObject.SetActive(false);
			PlayerPrefs.SetInt("NextTarget",PlayerPrefs.GetInt("NextTarget")+1);
		}
		// Plays the crop and fill animations on children found by fixed hierarchy positions, then
		// starts the upward CropCount chain.
		if(other.collider.name=="Crop Loading Point") {
			transform.parent.GetChild(5).GetChild(6).transform.animation.Play("Crop");
			transform.parent.GetChild(5).GetChild(6).GetChild(0).gameObject.SetActive(true);
			transform.GetChild(13).GetChild(8).transform.animation.Play("fillingwheat");
			transform.GetChild(13).GetChild(8).transform.animation["fillingwheat"].speed=1f;

			StartCoroutine("CropCount");
		}
		if (other.collider.tag == "EndPoint"){
			transform.GetChild(13).GetChild(2).transform.animation.Play("trolleylift");
			StartCoroutine("Sell");
		}
		
		// Turns on the effect for the current Machine while inside the field; OnTriggerExit turns
		// the same objects off.
		if(other.collider.name=="Wheat"){
			if(Machine=="Cultivator"){
				transform.GetChild(0).GetComponent<SkidSound>().enabled=true;
				transform.GetChild(1).GetComponent<SkidSound>().enabled=true;
			}
			if(Machine=="seeddril"){
				transform.GetChild(0).GetComponent<SkidSound>().enabled=true;
				transform.GetChild(1).GetComponent<SkidSound>().enabled=true;
			}
			if(Machine=="water_tanker"){
				gameObject.transform.GetChild(13).GetChild(0).gameObject.SetActive(true);
			}
			
			if(Machine=="Sprayer"){
				gameObject.transform.GetChild(13).GetChild(0).gameObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt("Level")==6 || PlayerPrefs.GetInt("Level")==13){
				gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
		}
		// Each plant entered shows the current count and then increments it. Showing 100 sets
		// endPosition. Plants stay visible in levels 5 and 12.
		if (other.collider.tag == "plants"){
			if(PlayerPrefs.GetInt("Level")!=5 && PlayerPrefs.GetInt("Level")!=12){
				other.collider.gameObject.SetActive(false);
			}
			percentage.GetComponent<TextMesh>().text=""+count;
			if(count==100){
				hudScript.endPosition=true;
			}
			count++;
		}
	}
	/// <summary>
	/// Leaving a zone stops its coroutine by name, but count keeps its value, so entering again
	/// resumes from there.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if (other.collider.tag == "Gate"){
			other.collider.transform.GetChild(0).animation.Play("gateClose");
			other.collider.transform.GetChild(1).animation.Play("GateClose2");
		}
		
		if(other.collider.name=="Wheat"){
			if(Machine=="Cultivator" || Machine=="seeddril"){
				transform.GetChild(0).GetComponent<SkidSound>().enabled=false;
				transform.GetChild(1).GetComponent<SkidSound>().enabled=false;
			}
			if(Machine=="water_tanker" || Machine=="Sprayer"){
				gameObject.transform.GetChild(13).GetChild(0).gameObject.SetActive(false);
			}
			if(PlayerPrefs.GetInt("Level")==6 || PlayerPrefs.GetInt("Level")==13){
				gameObject.transform.GetChild(0).gameObject.SetActive(false);
			}
		}
		if(other.collider.name=="Crop Loading Point") {
			transform.parent.GetChild(5).GetChild(6).transform.animation.Stop("Crop");
			transform.parent.GetChild(5).GetChild(6).GetChild(0).gameObject.SetActive(false);
			// Setting speed to 0 freezes the fill animation where it is instead of resetting it;
			// OnTriggerEnter restores speed 1.
			transform.GetChild(13).GetChild(8).transform.animation["fillingwheat"].speed=0f;

			StopCoroutine("CropCount");
		}
		if (other.collider.tag == "EndPoint"){
			transform.GetChild(13).GetChild(2).transform.animation.Play("trolleyliftdown");
			StopCoroutine("Sell");
		}
	}
	/// <summary>
	/// Both helpers index wheels directly, so the array must have at least ten entries (0 to 9).
	/// </summary>
	private GameObject getWheel(int n){
		return wheels[n].gameObject;
	}
	private WheelCollider GetCollider(int n) {
		return wheels[n].transform.gameObject.GetComponent("WheelCollider") as WheelCollider;
	}
	IEnumerator Delay() {
		yield return new WaitForSeconds (2.24f);
		audio.clip = idle;
		audio.Play();
	}
	/// <summary>
	/// Each run waits 0.5 s, shows count, then either finishes at 100 or increments and starts a
	/// fresh copy of itself. From a count of 1 it reaches 100 after 100 steps, about 50 seconds.
	/// </summary>
	IEnumerator CropCount() {
		yield return new WaitForSeconds (0.5f);
		percentage.GetComponent<TextMesh>().text=""+count;
		if(count==100){
			transform.parent.GetChild(5).GetChild(6).GetChild(0).gameObject.SetActive(false);
			hudScript.endPosition=true;
			StopCoroutine("CropCount");
		}else{
			count++;
			StartCoroutine("CropCount");
		}
	}
	/// <summary>
	/// Counts down every 0.3 s, showing each value until 0. Starting at 100, that is 101 steps,
	/// about 30 seconds.
	/// </summary>
	IEnumerator Sell() {
		yield return new WaitForSeconds (0.3f);
		percentage.GetComponent<TextMesh>().text=""+count;
		if(count==0){
			hudScript.endPosition=true;
			StopCoroutine("Sell");
		}else{
			count--;
			StartCoroutine("Sell");
		}
	}
	/// <summary>
	/// Sets the camera target's local z by Machine; any other Machine value leaves it unchanged.
	/// </summary>
	public void CameraTarget(){
		if(Machine=="seeddril"){
			target.transform.localPosition=new Vector3(target.transform.localPosition.x,target.transform.localPosition.y,0);
		}
		if(Machine=="water_tanker"){
			target.transform.localPosition=new Vector3(target.transform.localPosition.x,target.transform.localPosition.y,-3.35f);
		}
		if(Machine=="Sprayer"){
			target.transform.localPosition=new Vector3(target.transform.localPosition.x,target.transform.localPosition.y,-0.4f);
		}
		if(Machine=="Trolley"){
			target.transform.localPosition=new Vector3(target.transform.localPosition.x,target.transform.localPosition.y,-3f);
		}
	}
}
