/*
 * Drives the garage scene through world-space taps and stored player preferences, then checks
 * which objects are active, where dialogs sit, which keys are saved and which level loads. Each
 * test builds the scene through Garage, which seeds earnings first and plays one frame. Dialogs
 * count as shown at y -1. The cash and unlock dialogs count as hidden at y -8, and the free-cash
 * dialog at y -5.
 */
using UnityEngine;
using Xunit;

public class GarageTests : SceneTest {
	/// <summary>
	/// Earnings are stored before the scene is built, so the scene can read them on its first
	/// frame.
	/// </summary>
	static VehicleSelection Garage(int earnings = 0) {
		PlayerPrefs.SetInt("TotalEarning", earnings);
		var garage = Scenes.BuildGarage();
		Play(0.1f);
		return garage;
	}
	static float Y(GameObject dialog) => dialog.transform.position.y;
	/// <summary>
	/// Taps the right arrow to reach vehicle index 1, taps select, then plays a second so the
	/// opened dialog can finish moving.
	/// </summary>
	static VehicleSelection SelectSecondVehicle(int earnings) {
		var garage = Garage(earnings);
		Tap(5, -3);
		Tap(0, -3);
		Play(1);
		return garage;
	}

	[Fact]
	public void OpeningShowsEarningsAndOwnsTheFirstVehicle() {
		// Level is preset to 7, so the last assertion shows that opening the garage resets it to
		// 1.
		PlayerPrefs.SetInt("Level", 7);
		var garage = Garage(700);
		Assert.Equal(" $ 700", Text(garage.totalEarningTxt));
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void ArrowsBrowseAndHideAtEachEnd() {
		var garage = Garage();
		Assert.False(garage.leftButton.activeSelf);
		Assert.False(garage.lockedImage.activeSelf);
		Tap(5, -3);
		Assert.True(garage.List[1].activeSelf);
		Assert.True(garage.Car_Specs[1].gameObject.activeSelf);
		Assert.False(garage.List[0].activeSelf);
		Assert.True(garage.lockedImage.activeSelf);
		Assert.True(garage.leftButton.activeSelf);
		Tap(5, -3);
		Tap(5, -3);
		Assert.False(garage.rightButton.activeSelf);
		// With the right arrow hidden, this tap leaves the selection at index 3, the last vehicle.
		Tap(5, -3);
		Assert.Equal(3, garage.selectedVehicle);
		Tap(-5, -3);
		Assert.True(garage.List[2].activeSelf);
		Assert.True(garage.rightButton.activeSelf);
	}

	[Fact]
	public void SelectingOwnedVehicleSavesItAndLoadsLevelSelection() {
		Garage();
		Tap(0, -3);
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle"));
		Assert.Equal("Level Selection", Application.loadedLevelName);
	}

	[Fact]
	public void UnaffordableVehicleOpensCashDialogThatItsButtonCloses() {
		var garage = SelectSecondVehicle(999);
		Assert.Equal(-1, Y(garage.cashDialog));
		Assert.Equal(-8, Y(garage.unlockDialog));
		Tap(0, -1);
		Play(1);
		// The tolerance of three decimals allows for the dialog easing toward its hidden position.
		Assert.Equal(-8, Y(garage.cashDialog), 3);
	}

	[Fact]
	public void AffordableLockedVehicleOpensUnlockWhereNoClosesAndYesBuys() {
		// 1500 falls to 500 after buying, so the test expects vehicle 2 to cost 1000.
		var garage = SelectSecondVehicle(1500);
		Assert.Equal(-1, Y(garage.unlockDialog));
		Assert.Equal(-8, Y(garage.cashDialog));
		Assert.Null(Application.loadedLevelName);
		Tap(1, -1);
		Play(1);
		Assert.Equal(-8, Y(garage.unlockDialog), 3);
		Assert.True(garage.lockedImage.activeSelf);
		// Selecting again reopens the unlock dialog before the yes button at (-1, -1) is tapped.
		Tap(0, -3);
		Play(1);
		Tap(-1, -1);
		Play(1);
		Assert.Equal(500, PlayerPrefs.GetInt("TotalEarning"));
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2"));
		Assert.False(garage.lockedImage.activeSelf);
		Assert.Equal(-8, Y(garage.unlockDialog), 3);
	}

	[Fact]
	public void BackLoadsMainMenu() {
		Garage();
		Tap(-5, 4);
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void FreeCashOpensWhenReadyAndShowAdRestartsTheWait() {
		var garage = Garage();
		var button = garage.freeCashButton;
		Assert.False(button.GetComponent<BoxCollider>().enabled);
		Assert.Equal(0.3f, button.GetComponent<SpriteRenderer>().color.a);
		Play(151);
		Assert.True(button.GetComponent<BoxCollider>().enabled);
		Assert.Equal(1, button.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(" ", Text(garage.freeCashTimerText));
		Tap(5, 4);
		Play(1);
		Assert.Equal(-1, Y(garage.freeCashDialog));
		// The tap at (1, 0) closes the dialog without restarting the wait, while the later tap at
		// (0, -1) restarts it.
		Tap(1, 0);
		Play(1);
		Assert.Equal(-5, Y(garage.freeCashDialog), 3);
		Tap(5, 4);
		Play(1);
		Tap(0, -1);
		Play(1);
		Assert.Equal(-5, Y(garage.freeCashDialog), 3);
		Assert.False(button.GetComponent<BoxCollider>().enabled);
		Assert.Equal(" 2 Min Remaning", Text(garage.freeCashTimerText));
	}

	[Fact]
	public void CountdownTurnsFromMinutesToSeconds() {
		var garage = Garage();
		// 89.5 s in, the text still shows minutes, and one more second switches it to seconds.
		Play(89.5f);
		Assert.Equal(" 1 Min Remaning", Text(garage.freeCashTimerText));
		Play(1);
		Assert.Equal("Remaning 59 Sec", Text(garage.freeCashTimerText));
	}

	[Fact]
	public void AndroidSkipsFramesWhileASystemKeyIsHeld() {
		Application.platform = RuntimePlatform.Android;
		PlayerPrefs.SetInt("unityad", 1);
		var garage = Garage();
		// Holding Escape makes the tap do nothing and resets the unityad flag to 0.
		Input.keys.Add(KeyCode.Escape);
		Tap(5, -3);
		Assert.Equal(0, garage.selectedVehicle);
		Assert.Equal(0, PlayerPrefs.GetInt("unityad"));
		Input.keys.Clear();
		Tap(5, -3);
		Assert.Equal(1, garage.selectedVehicle);
	}
}
