// The start: plays the garage and a field level with some input and prints what a player sees. No
// physics: the wheels turn at 10 rpm a unit of torque; the vehicle rolls a unit a turn till frozen.
using System;
using UnityEngine;

// Null through the garage, so Play only steps frames there; once it holds the field's drive, each
// frame also sets wheel rpm and moves the vehicle.
DriveScript drive = null;
void Play(float seconds) {
	// Rounding gives whole 0.1 s frames: Play(2.3f) runs 23 frames and Play(0.1f) runs one.
	for (int frame = 0; frame < Math.Round(seconds * 10); frame++) {
		PlayerLoop.Step(0.1f);
		if (drive == null) continue;
		foreach (var wheel in drive.wheels) wheel.GetComponent<WheelCollider>().rpm = drive.wheels[2].GetComponent<WheelCollider>().motorTorque * 10;
		// A kinematic body stays put; otherwise, with busSpeed at 150, z grows by 150 / 600 = 0.25
		// a frame, 2.5 a second.
		if (!drive.rigidbody.isKinematic) drive.transform.position += Vector3.forward * (drive.busSpeed / 600);
	}
}
// Step clears both flags after each frame, so the press and the release land in separate frames.
void Tap(float x, float y) {
	Input.mousePosition = new Vector3(x, y, 0);
	Input.mouseButtonDown = true;
	Play(0.1f);
	Input.mouseButtonUp = true;
	Play(0.1f);
}
string Text(GameObject text) => text.GetComponent<TextMesh>().text;

Console.WriteLine("== Garage ==");
PlayerPrefs.SetInt("TotalEarning", 1500);
var garage = Scenes.BuildGarage();
Play(1);
Console.WriteLine($"Earnings '{Text(garage.totalEarningTxt)}', free cash '{Text(garage.freeCashTimerText)}'");
// Garage HUD points are offset by 100 in x, so (5, -3) meets Right at (105, -3) and (0, -3) meets
// Select.
Tap(5, -3);
Console.WriteLine($"Right arrow: {garage.List[garage.selectedVehicle].name}, locked: {garage.lockedImage.activeSelf}");
Tap(0, -3);
Play(1);
Console.WriteLine($"Select: unlock dialog at y {garage.unlockDialog.transform.position.y}, press Yes");
// Dialog points map straight to the world; this tap meets Yes, at x -1 on the dialog, only while
// the dialog's y is within 0.5 of -1.
Tap(-1, -1);
Play(1);
Tap(0, -3);
Console.WriteLine($"Earnings '{Text(garage.totalEarningTxt)}'; select: Vehicle {PlayerPrefs.GetInt("Vehicle")}, loading '{Application.loadedLevelName}'");

Console.WriteLine("== Field, level 1, Trolley ==");
drive = Scenes.BuildField("Trolley");
Play(0.1f);
Console.WriteLine($"Engine: {drive.audio.clip.name}");
Play(2.3f);
Console.WriteLine($"Engine: {drive.audio.clip.name}");
// mouseButtonDown clears after one frame, but TouchRace keeps the race pedal held until a
// button-up, which never comes here.
Input.mousePosition = new Vector3(3, -3, 0);
Input.mouseButtonDown = true;
for (int second = 1; second <= 5; second++) {
	Play(1);
	Console.WriteLine($"Race held {second} s: torque {drive.wheels[2].GetComponent<WheelCollider>().motorTorque}, rpm {drive.busSpeed}, at z {drive.transform.position.z:0.0}");
}
Console.WriteLine($"Loading point: NextTarget {PlayerPrefs.GetInt("NextTarget")}, camera: {GameObject.Find("Loading Camera") != null}");
drive.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("Sell Point").GetComponent<Collider>());
Play(1);
Console.WriteLine($"Sell point: trolley lifted: {drive.transform.GetChild(13).GetChild(2).animation.IsPlaying("trolleylift")}, shows '{Text(drive.percentage)}', task done: {drive.hudScript.endPosition}");
