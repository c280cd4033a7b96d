/*
 * Checks how the drive reacts on a field level. Each test builds a fresh field with Field, which
 * sets the Level pref, calls Scenes.BuildField and plays 0.1 s. The test then drives the field
 * with pedal presses, Input values, played time, and trigger or collision messages sent straight
 * to the vehicle, and asserts wheel values, prefs, HUD text, animations and which objects are
 * active. Header and Body reach objects by child index, following the creation order in
 * BuildField. PlayerPrefs and Input are static, and BuildField clears only objects and coroutines,
 * so values set early in a test stay for its later fields.
 */
using UnityEngine;
using Xunit;

public class FieldTests : SceneTest {
	static DriveScript Field(string machine = "Trolley", int level = 1) {
		PlayerPrefs.SetInt("Level", level);
		var drive = Scenes.BuildField(machine);
		Play(0.1f);
		return drive;
	}
	static WheelCollider Wheel(DriveScript drive, int n) => drive.wheels[n].GetComponent<WheelCollider>();
	static Collider Zone(string name) => GameObject.Find(name).GetComponent<Collider>();
	static void Enter(DriveScript drive, Collider zone) => drive.gameObject.SendMessage("OnTriggerEnter", zone);
	static void Exit(DriveScript drive, Collider zone) => drive.gameObject.SendMessage("OnTriggerExit", zone);
	/// <summary>
	/// The vehicle's parent is Level, whose child 5 is Harvester; its six parts come first, so
	/// child 6 is Header, and Header's child 0 is Crop Effect.
	/// </summary>
	static Transform Header(DriveScript drive) => drive.transform.parent.GetChild(5).GetChild(6);
	/// <summary>
	/// Child 13 of the vehicle is Body, so n picks Body Part n.
	/// </summary>
	static Transform Body(DriveScript drive, int n) => drive.transform.GetChild(13).GetChild(n);

	[Fact]
	public void EngineIgnitionThenIdleAfter224Seconds() {
		var drive = Field();
		Play(2.2f);
		Assert.Equal("ignition", drive.audio.clip.name);
		Play(0.1f);
		Assert.Equal("idle", drive.audio.clip.name);
		Assert.True(drive.audio.isPlaying);
	}

	[Fact]
	public void RacePedalDrivesRearWheelsAndBrakeHoldsAllFour() {
		var drive = Field();
		drive.engineStart = 0.5f;
		// Field HUD points are offset by 100 in y: (3, -3) reaches the Race box at (3, 97) and
		// (-3, -3) the Brake box at (-3, 97).
		Press(3, -3);
		Assert.Equal(15, Wheel(drive, 2).motorTorque);
		Assert.Equal(15, Wheel(drive, 3).motorTorque);
		Release();
		Assert.Equal(0, Wheel(drive, 2).motorTorque);
		Press(-3, -3);
		for (int i = 0; i < 4; i++) Assert.Equal(100, Wheel(drive, i).brakeTorque);
		Release();
		Assert.Equal(0, Wheel(drive, 0).brakeTorque);
	}

	[Fact]
	public void TiltSteersAndEditorKeyboardOverridesPedals() {
		PlayerPrefs.SetInt("Tilt", 1);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		var drive = Field();
		// Both steering cases fit 25 degrees per unit: a tilt of 0.5 gives 12.5 here, and a
		// Horizontal axis of -1 gives -25 below.
		Assert.Equal(12.5f, Wheel(drive, 1).steerAngle);
		Assert.Equal(Quaternion.Euler(0, 12.5f, 0), drive.wheels[9].localRotation);

		// This second field still has Tilt 1 and the 0.5 tilt, yet the asserted -25 shows the
		// editor's Horizontal axis steering instead.
		Application.platform = RuntimePlatform.WindowsEditor;
		Input.axes["Horizontal"] = -1;
		Input.axes["Vertical"] = 0.5f;
		Input.keys.Add(KeyCode.Space);
		drive = Field();
		Assert.Equal(-25, Wheel(drive, 0).steerAngle);
		Assert.Equal(100, Wheel(drive, 3).brakeTorque);
		Assert.Equal(0, Wheel(drive, 3).motorTorque);
		Input.keys.Clear();
		// With Space released, the Vertical axis of 0.5 gives the rear wheel 15 torque on the next
		// frame.
		Play(0.1f);
		Assert.Equal(15, Wheel(drive, 3).motorTorque);
	}

	[Fact]
	public void WheelsSpinAndSpeedFollowRpm() {
		var drive = Field();
		foreach (var wheel in drive.wheels) wheel.GetComponent<WheelCollider>().rpm = 100;
		// The asserted 60 degrees, for both Rotatespeed and wheel 7, is what 100 rpm (600 degrees
		// a second) turns in the 0.1 s played.
		Play(0.1f);
		Assert.Equal(100, drive.busSpeed);
		Assert.Equal(60, PlayerPrefs.GetFloat("Rotatespeed"), 3);
		Assert.Equal(Quaternion.Euler(60, 0, 0).x, drive.wheels[7].localRotation.x, 4);
	}

	[Fact]
	public void LoadingPointFreezesOnceReleasesPedalsAndSwitchesCamera() {
		var drive = Field();
		var point = GameObject.Find("Loading Point");
		Press(3, -3);
		// No trigger message is sent: moving the vehicle to z 20, above the Loading Point at (0,
		// -2, 20), with the race pedal held, and playing 0.2 s gives the asserted state.
		drive.transform.position = new Vector3(0, 1, 20);
		Play(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("NextTarget"));
		Assert.True(drive.rigidbody.isKinematic);
		Assert.False(point.activeSelf);
		// Find returns only objects active in the hierarchy, so these asserts show Loaded Trolley
		// shown and the follow camera swapped for the loading camera.
		Assert.NotNull(GameObject.Find("Loaded Trolley"));
		Assert.NotNull(GameObject.Find("Loading Camera"));
		Assert.Null(GameObject.Find("Main Camera"));
		Assert.Equal(0, Wheel(drive, 2).motorTorque);
	}

	[Fact]
	public void OnlyAHardleCrashEndsLifes() {
		var drive = Field();
		// Gate carries the tag Gate and Rock the tag Hardle; only the Rock collision costs the
		// single life.
		drive.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Gate") });
		Assert.Equal(1, drive.hudScript.lifes);
		drive.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Rock") });
		Assert.Equal(0, drive.hudScript.lifes);
	}

	[Fact]
	public void GateOpensOnEnterAndClosesOnExit() {
		var drive = Field();
		var gate = Zone("Gate");
		Enter(drive, gate);
		Assert.True(gate.transform.GetChild(0).animation.IsPlaying("gateOpen"));
		Assert.True(gate.transform.GetChild(1).animation.IsPlaying("GateOpen2"));
		Exit(drive, gate);
		Assert.True(gate.transform.GetChild(0).animation.IsPlaying("gateClose"));
		Assert.True(gate.transform.GetChild(1).animation.IsPlaying("GateClose2"));
	}

	[Fact]
	public void TargetHidesAndAdvancesNextTarget() {
		var drive = Field();
		var target = Zone("Target");
		Enter(drive, target);
		Assert.False(target.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("NextTarget"));
	}

	[Fact]
	public void CropLoadingCountsToHundredThenEnds() {
		var drive = Field();
		Enter(drive, Zone("Crop Loading Point"));
		Assert.True(Header(drive).animation.IsPlaying("Crop"));
		Assert.True(Body(drive, 8).animation.IsPlaying("fillingwheat"));
		// The count rises one unit per 0.5 s: '1' after 0.5 s, still not ended at 49.9 s, '100'
		// and ended at 50 s.
		Play(0.5f);
		Assert.Equal("1", Text(drive.percentage));
		Play(49.4f);
		Assert.False(drive.hudScript.endPosition);
		Play(0.1f);
		Assert.Equal("100", Text(drive.percentage));
		Assert.True(drive.hudScript.endPosition);
		Assert.False(Header(drive).GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void LeavingCropLoadingPausesAndReenteringResumes() {
		var drive = Field();
		var point = Zone("Crop Loading Point");
		Enter(drive, point);
		Assert.True(Header(drive).GetChild(0).gameObject.activeSelf);
		Play(1);
		Exit(drive, point);
		Assert.False(Header(drive).animation.IsPlaying("Crop"));
		Assert.False(Header(drive).GetChild(0).gameObject.activeSelf);
		Assert.Equal(0, Body(drive, 8).animation["fillingwheat"].speed);
		// While paused, two more seconds leave the count at 2; it then resumes from there,
		// reaching 3 after 0.5 s back inside.
		Play(2);
		Assert.Equal("2", Text(drive.percentage));
		Enter(drive, point);
		Play(0.5f);
		Assert.Equal("3", Text(drive.percentage));
	}

	[Fact]
	public void SellingOnLevelEightCountsDownFromHundred() {
		var drive = Field("Trolley", 8);
		Enter(drive, Zone("Sell Point"));
		Assert.True(Body(drive, 2).animation.IsPlaying("trolleylift"));
		// On level 8 the count falls one unit per 0.3 s: '100' after 0.3 s, not ended at 30.2 s,
		// '0' and ended at 30.3 s.
		Play(0.3f);
		Assert.Equal("100", Text(drive.percentage));
		Play(29.9f);
		Assert.False(drive.hudScript.endPosition);
		Play(0.1f);
		Assert.Equal("0", Text(drive.percentage));
		Assert.True(drive.hudScript.endPosition);
	}

	[Fact]
	public void LeavingTheSellPointLowersTheTrolleyAndStops() {
		var drive = Field();
		var sellPoint = Zone("Sell Point");
		Enter(drive, sellPoint);
		Play(0.3f);
		// On level 1 the same point counts up instead, and after leaving, a further second changes
		// neither the count nor the end flag.
		Assert.Equal("1", Text(drive.percentage));
		Exit(drive, sellPoint);
		Assert.True(Body(drive, 2).animation.IsPlaying("trolleyliftdown"));
		Play(1);
		Assert.Equal("1", Text(drive.percentage));
		Assert.False(drive.hudScript.endPosition);
	}

	[Fact]
	public void CultivatorSoundsInWheatAndStopsOnLeaving() {
		var drive = Field("Cultivator");
		var wheat = Zone("Wheat");
		Enter(drive, wheat);
		// SkidSound plays its AudioSource from OnEnable, which Behaviour's enabled setter calls,
		// so enabling the dust turns its sound on.
		Assert.True(drive.transform.GetChild(0).GetComponent<SkidSound>().enabled);
		Assert.True(drive.transform.GetChild(1).audio.isPlaying);
		Exit(drive, wheat);
		Assert.False(drive.transform.GetChild(1).GetComponent<SkidSound>().enabled);
		Assert.False(drive.transform.GetChild(1).audio.isPlaying);
	}

	[Fact]
	public void SprayerSpraysAndLevelSixShowsChildZeroOnlyInWheat() {
		var drive = Field("Sprayer", 6);
		var wheat = Zone("Wheat");
		// Leaving before any entry already hides Dust 0; Body Part 0 starts inactive from
		// BuildField and shows only while inside the wheat.
		Exit(drive, wheat);
		Assert.False(drive.transform.GetChild(0).gameObject.activeSelf);
		Enter(drive, wheat);
		Assert.True(Body(drive, 0).gameObject.activeSelf);
		Assert.True(drive.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(drive.transform.GetChild(0).audio.isPlaying);
		Exit(drive, wheat);
		Assert.False(Body(drive, 0).gameObject.activeSelf);
	}

	[Fact]
	public void PlantsCountToHundredAndHideOutsideLevelsFiveAndTwelve() {
		var drive = Field("seeddril", 5);
		var plant = Zone("Plant");
		// The Level pref is read at each entry: 99 entries on level 5 keep the plant shown, and
		// after the switch to level 2 the hundredth entry hides it and ends the task.
		for (int i = 0; i < 99; i++) Enter(drive, plant);
		Assert.True(plant.gameObject.activeSelf);
		Assert.Equal("99", Text(drive.percentage));
		Assert.False(drive.hudScript.endPosition);
		PlayerPrefs.SetInt("Level", 2);
		Enter(drive, plant);
		Assert.False(plant.gameObject.activeSelf);
		Assert.Equal("100", Text(drive.percentage));
		Assert.True(drive.hudScript.endPosition);
	}

	[Fact]
	public void CameraTargetMovesPerMachineOnly() {
		var drive = Field("water_tanker");
		// Camera Target starts at z -5; a water_tanker moves it to -3.35, while a Cultivator
		// leaves the reset value as it is.
		drive.CameraTarget();
		Assert.Equal(-3.35f, drive.target.transform.localPosition.z);
		drive.Machine = "Cultivator";
		drive.target.transform.localPosition = new Vector3(0, 2, -5);
		drive.CameraTarget();
		Assert.Equal(-5, drive.target.transform.localPosition.z);
	}
}
