// The example's scenes, built as their Unity scene files would be: objects, components and the
// inspector fields that each script reads. Screen point (x, y) lies over HUD objects at
// (100 + x, y) in the garage and (x, 100 + y) in the field, and over garage dialogs at (x, y).
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Places the object at (x, y, z) under parent; only a positive boxSize adds a cube
	/// BoxCollider, the only kind rays meet, so an object without one is never hit by a tap.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0, float boxSize = 0) {
		var gameObject = new GameObject(name);
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = new Vector3(x, y, z);
		if (boxSize > 0) gameObject.AddComponent<BoxCollider>().size = new Vector3(boxSize, boxSize, boxSize);
		return gameObject;
	}

	/// <summary>
	/// Unparented and without a collider: a text is only read and written, never tapped.
	/// </summary>
	static GameObject Text(string name) {
		var text = Make(name, null);
		text.AddComponent<TextMesh>();
		return text;
	}

	/// <summary>
	/// The tag decides Camera.main, which picks the first active camera tagged MainCamera.
	/// </summary>
	static Camera MakeCamera(string name, Transform parent, float x, float y, float z, string tag) {
		var camera = Make(name, parent, x, y, z);
		camera.tag = tag;
		return camera.AddComponent<Camera>();
	}

	public static VehicleSelection BuildGarage() {
		// Clear drops every object and coroutine of the last scene, so Find and ray casts see only
		// this one; PlayerPrefs and Input keep their values.
		PlayerLoop.Clear();
		MakeCamera("Main Camera", null, 0, 0, -10, "MainCamera");
		var garage = Make("Vehicle Selection", null).AddComponent<VehicleSelection>();
		// At x 100 the HUD camera's rays run along z through the buttons around x 100, well apart
		// from the dialogs near x 0.
		garage.HudCamera = MakeCamera("Hud Camera", null, 100, 0, -10, "Untagged");
		garage.leftButton = Make("Left", null, 95, -3, 0, 1);
		garage.rightButton = Make("Right", null, 105, -3, 0, 1);
		garage.selectButton = Make("Select", null, 100, -3, 0, 1);
		garage.backButton = Make("Back", null, 95, 4, 0, 1);
		garage.freeCashButton = Make("Free Cash", null, 105, 4, 0, 1);
		garage.freeCashButton.AddComponent<SpriteRenderer>();
		garage.totalEarningTxt = Text("Total Earning");
		garage.freeCashTimerText = Text("Free Cash Timer Text");
		garage.freeCashTimer = Make("Free Cash Timer", null);
		var timer = garage.freeCashTimer.AddComponent<Timer>();
		timer.waitTime = timer.remaningTime = 150;
		garage.lockedImage = Make("Locked", null);
		// Dialog buttons sit in front of their dialogs in z; Show Ad lies ahead of the Free Cash
		// Dialog's own 3-unit box, so a tap there hits the button, as the nearest box wins.
		garage.cashDialog = Make("Cash Dialog", null, 0, -8);
		garage.cashDialogButton = Make("Ok", garage.cashDialog.transform, 0, 0, -1, 1);
		garage.unlockDialog = Make("Unlock Dialog", null, 0, -8);
		garage.unlockDialogYesButton = Make("Yes", garage.unlockDialog.transform, -1, 0, -1, 1);
		garage.unlockDialogNoButton = Make("No", garage.unlockDialog.transform, 1, 0, -1, 1);
		garage.freeCashDialog = Make("Free Cash Dialog", null, 0, -5, 0, 3);
		garage.freeCashShowAddButton = Make("Show Ad", garage.freeCashDialog.transform, 0, 0, -2, 1);
		garage.List = new GameObject[4];
		garage.Car_Specs = new Transform[4];
		for (int i = 0; i < 4; i++) {
			garage.List[i] = Make("Vehicle " + (i + 1), null);
			garage.Car_Specs[i] = Make("Specs " + (i + 1), null).transform;
			garage.List[i].SetActive(i == 0);
			garage.Car_Specs[i].gameObject.SetActive(i == 0);
		}
		garage.Vehicle2Price = 1000;
		garage.Vehicle3Price = 2000;
		garage.Vehicle4Price = 4000;
		return garage;
	}

	/// <summary>A field level for the machine; the host sends the messages of the trigger zones beside the drive.</summary>
	public static DriveScript BuildField(string machine) {
		PlayerLoop.Clear();
		var level = Make("Level", null).transform;
		// Both cameras hang under Level; the loading camera starts inactive, so Find cannot reach
		// it until it is switched in.
		var followCamera = MakeCamera("Main Camera", level, 0, 3, -8, "MainCamera").gameObject;
		var loadingCamera = MakeCamera("Loading Camera", level, 0, 3, 30, "Untagged").gameObject;
		loadingCamera.SetActive(false);
		var gate = Make("Gate", level, -20, 0, 0, 4);
		gate.tag = "Gate";
		Make("Left Door", gate.transform).AddComponent<Animation>();
		Make("Right Door", gate.transform).AddComponent<Animation>();
		var vehicle = Make("Vehicle", level, 0, 1, 0);
		var loadingArea = Make("Loading Area", level, 0, -2, 20);
		Make("Loading Point", loadingArea.transform, 0, 0, 0, 4).tag = "LoadingPoint";
		Make("Loaded Trolley", loadingArea.transform).SetActive(false);
		// Level's children in order: Main Camera 0, Loading Camera 1, Gate 2, Vehicle 3, Loading
		// Area 4 and Harvester 5; Header becomes Harvester's child 6, after its six parts.
		var harvester = Make("Harvester", level, 10, 0, 0);
		for (int i = 0; i < 6; i++) Make("Harvester Part " + i, harvester.transform);
		var header = Make("Header", harvester.transform);
		header.AddComponent<Animation>();
		Make("Crop Effect", header.transform).SetActive(false);
		float zoneZ = 10;
		// zoneZ grows before each use, so the zones lie at x -20 and z 20, 30, 40, 50, 60 and 70
		// in list order, each a 4-unit box carrying its tag.
		foreach (var (name, tag) in new[] { ("Target", "tar"), ("Crop Loading Point", "Untagged"), ("Sell Point", "EndPoint"), ("Wheat", "Untagged"), ("Plant", "plants"), ("Rock", "Hardle") }) {
			Make(name, level, -20, 0, zoneZ += 10, 4).tag = tag;
		}

		vehicle.AddComponent<AudioSource>();
		vehicle.AddComponent<Rigidbody>().mass = 2000;
		var drive = vehicle.AddComponent<DriveScript>();
		drive.Machine = machine;
		drive.ignition = new AudioClip { name = "ignition" };
		drive.idle = new AudioClip { name = "idle" };
		drive.percentage = Text("Percentage");
		// Dust 0 and 1 are the vehicle's first children; disabling SkidSound here goes through the
		// enabled setter, whose OnDisable stops the dust's sound.
		for (int i = 0; i < 2; i++) {
			var dust = Make("Dust " + i, vehicle.transform);
			dust.AddComponent<AudioSource>();
			dust.AddComponent<SkidSound>().enabled = false;
		}
		// The ten wheels become children 2 to 11, then Camera Target is 12 and Body is 13.
		drive.wheels = new Transform[10];
		for (int i = 0; i < 10; i++) {
			drive.wheels[i] = Make("Wheel " + i, vehicle.transform).transform;
			drive.wheels[i].gameObject.AddComponent<WheelCollider>();
		}
		drive.target = Make("Camera Target", vehicle.transform, 0, 2, -5);
		var body = Make("Body", vehicle.transform);
		for (int i = 0; i < 9; i++) Make("Body Part " + i, body.transform).AddComponent<Animation>();
		body.transform.GetChild(0).gameObject.SetActive(false);

		// Field HUD objects sit 100 up in y, so screen (3, -3) meets Race at (3, 97) and (-3, -3)
		// meets Brake; each box is 2 wide.
		var hud = Make("Hud Camera", null, 0, 100, -10);
		hud.AddComponent<Camera>();
		// switchCameraFunction starts at index 0, so its first call hides the follow camera and
		// shows the loading camera.
		hud.AddComponent<HudCameraScript>().cameras = new[] { followCamera, loadingCamera };
		var pedals = hud.AddComponent<TouchRace>();
		pedals.raceButton = Make("Race", null, 3, 97, 0, 2);
		pedals.brakeButton = Make("Brake", null, -3, 97, 0, 2);
		pedals.driveScript = drive;
		return drive;
	}
}
