/*
 * Runs a vehicle selection screen. List holds vehicle models and Car_Specs the matching info
 * panels at the same indices, and selectedVehicle picks the pair shown. Each frame it raycasts the
 * mouse through the HUD camera and the main camera, and a mouse release over a collider is sent to
 * buttonFunctions or hit2Functions. Unlock flags ("Vehicle1" to "Vehicle4"), coins
 * ("TotalEarning") and the chosen vehicle ("Vehicle") live in PlayerPrefs. setLocks rebuilds
 * isLocked from them every frame. Dialogs slide in and out by tweening their y position, and a
 * Timer's triger flag gates the free cash button.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehicleSelection : MonoBehaviour {
	
	public Camera HudCamera;
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject backButton;
	public GameObject selectButton;
	public GameObject totalEarningTxt;
	public GameObject freeCashButton;
	public GameObject freeCashDialog;
	public GameObject freeCashShowAddButton;
	public GameObject freeCashTimerText;
	public GameObject freeCashTimer;
	public Timer freeCashTimerScript;
	public GameObject lockedImage;
	public GameObject cashDialog;
	public GameObject cashDialogButton;
	public GameObject unlockDialog;
	public GameObject unlockDialogYesButton;
	public GameObject unlockDialogNoButton;
	bool isLocked;
	public GameObject[] List;
	/// <summary>
	/// Prices for indices 1 to 3. Index 0 uses Vehicle1, which Start always unlocks.
	/// </summary>
	public int Vehicle2Price;
	public int Vehicle3Price;
	public int Vehicle4Price;
	public int selectedVehicle = 0;
	RaycastHit hit;
	Ray myRay;
	RaycastHit hit2;
	Ray myRay2;
	public Transform[] Car_Specs;
	
	/// <summary>
	/// Every load of this screen marks Vehicle1 owned and resets Level to 1. freeCashTimer must
	/// carry a Timer component.
	/// </summary>
	void Start() {

		freeCashTimerScript = (Timer)freeCashTimer.GetComponent("Timer");
		isLocked=false;
		totalEarningTxt.transform.GetComponent<TextMesh>().text = " $ " + PlayerPrefs.GetInt("TotalEarning") + "";
		freeCashTimerText.transform.GetComponent<TextMesh>().text = " "+freeCashTimerScript.remaningTime+" Remaning To Watch Add";
		PlayerPrefs.SetInt("Vehicle1", 1);
		PlayerPrefs.SetInt("Level", 1);
	}
	void Update () {
		// On Android, holding Home, Escape or Menu sets "unityad" to 0 and skips the rest of the
		// frame, including input and lock refresh.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKey(KeyCode.Home)||Input.GetKey(KeyCode.Escape)||Input.GetKey(KeyCode.Menu))
			{
				PlayerPrefs.SetInt("unityad",0);
				return;
			}
		}
		// Both cameras are tested on the same release, so one click can reach both dispatchers.
		myRay = HudCamera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(myRay, out hit)) {
			if(Input.GetMouseButtonUp(0)){
				buttonFunctions(hit);
			}
		}
		myRay2 = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(myRay2, out hit2)) {
			if(Input.GetMouseButtonUp(0)){
				hit2Functions(hit2);
			}
		}
		// This runs after the click handlers, so the select button reads the isLocked computed in
		// the previous frame.
		setLeftRightButtons(selectedVehicle,0,List.Length-1);
		setLocks();
		totalEarningTxt.transform.GetComponent<TextMesh>().text=" $ "+PlayerPrefs.GetInt("TotalEarning")+"";
		freeCashFunction();
	}
	/// <summary>
	/// While triger is false, the button is disabled, dimmed to 30% alpha and shows whole minutes,
	/// or seconds under a minute. For example, 125.7 gives (int)125/60 = 2, "2 Min Remaning", and
	/// 45.3 gives 0 minutes, so "Remaning 45 Sec".
	/// </summary>
	void freeCashFunction(){
		if(freeCashTimerScript.triger==false){
			freeCashButton.GetComponent<BoxCollider>().enabled=false;
			freeCashButton.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.3f);
			if((int)freeCashTimerScript.remaningTime/60!=0){
				freeCashTimerText.transform.GetComponent<TextMesh>().text=" "+(int)freeCashTimerScript.remaningTime/60+" Min Remaning";
			}else{
			freeCashTimerText.transform.GetComponent<TextMesh>().text="Remaning "+(int)freeCashTimerScript.remaningTime+" Sec";
			}
		}else{
			freeCashButton.GetComponent<BoxCollider>().enabled=true;
			freeCashButton.GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
			freeCashTimerText.transform.GetComponent<TextMesh>().text=" ";
		}
	}
	/// <summary>
	/// Select on an unlocked vehicle stores the 1-based index in "Vehicle". It goes straight to the
	/// "Level0" scene only when the Level pref is 0, otherwise to "Level Selection".
	/// </summary>
	void buttonFunctions(RaycastHit mhit){
		if(mhit.collider.gameObject==backButton.gameObject){
			Application.LoadLevel("Main Menu");
		}
		if(mhit.collider.gameObject==selectButton.gameObject){
			if(isLocked){
				showDialogs();
			}
			else{
				if(PlayerPrefs.GetInt("Level")==0){
					PlayerPrefs.SetInt("Vehicle", selectedVehicle+1);
					Application.LoadLevel("Level"+PlayerPrefs.GetInt("Level"));
				}else{
					PlayerPrefs.SetInt("Vehicle", selectedVehicle+1);
					Application.LoadLevel("Level Selection");
				}
			}
		}
		
		// The index is not clamped here; staying inside List relies on setLeftRightButtons hiding
		// the arrow at each end.
		if(mhit.collider.gameObject==leftButton.gameObject){
			selectedVehicle--;
			setAllGameObjectFalse(List);
			setGameObjectActive(List,selectedVehicle);
		}
		if(mhit.collider.gameObject==rightButton.gameObject){
			selectedVehicle++;
			setAllGameObjectFalse(List);
			setGameObjectActive(List,selectedVehicle);
		}
		if(mhit.collider.gameObject==freeCashButton.gameObject){
			iTween.MoveTo(freeCashDialog,iTween.Hash("y",-1f,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f));
		}
	}
	/// <summary>
	/// Closing the cash and unlock dialogs slides them to y -8, and the free cash dialog to -5. The
	/// watch-ad button also sets triger false, which disables the free cash button from the next
	/// frame.
	/// </summary>
	void hit2Functions(RaycastHit mhit){
		if(mhit.collider.gameObject==cashDialogButton.gameObject){
			iTween.MoveTo(cashDialog,iTween.Hash("y",-8f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",1.0f));
		}
		if(mhit.collider.gameObject==unlockDialogYesButton.gameObject){
			unlockFunction();
			totalEarningTxt.transform.GetComponent<TextMesh>().text=" "+PlayerPrefs.GetInt("TotalEarning")+" $";
			iTween.MoveTo(unlockDialog,iTween.Hash("y",-8f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",1.0f));
		}
		if(mhit.collider.gameObject==unlockDialogNoButton.gameObject){
			iTween.MoveTo(unlockDialog,iTween.Hash("y",-8f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",1.0f));
		}
		if(mhit.collider.gameObject==freeCashDialog.gameObject){
			iTween.MoveTo(freeCashDialog,iTween.Hash("y",-5f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",1.0f));
		}
		if(mhit.collider.gameObject==freeCashShowAddButton.gameObject){
			iTween.MoveTo(freeCashDialog,iTween.Hash("y",-5f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",1.0f));
			freeCashTimerScript.triger=false;
		}
	}
	/// <summary>
	/// At min the left arrow is hidden, at max the right; between them both show.
	/// </summary>
	void setLeftRightButtons(int number,int min,int max){
		if(number!=min && number!=max){
			rightButton.SetActive(true);
			leftButton.SetActive(true);
		}
		if(number==min){
			leftButton.SetActive(false);
			rightButton.SetActive(true);
		}
		if(number==max){
			rightButton.SetActive(false);
			leftButton.SetActive(true);
		}
	}
	/// <summary>
	/// Shows the unlock dialog only for a locked index 1 to 3 whose price the coins cover.
	/// Otherwise, for example 500 coins against an 800 price, the cash dialog slides in.
	/// </summary>
	void showDialogs(){
		if(selectedVehicle==1 && PlayerPrefs.GetInt("TotalEarning")>=Vehicle2Price && PlayerPrefs.GetInt("Vehicle2")==0){
			iTween.MoveTo(unlockDialog,iTween.Hash("y",-1f,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f));
		}else if(selectedVehicle==2 && PlayerPrefs.GetInt("TotalEarning")>=Vehicle3Price && PlayerPrefs.GetInt("Vehicle3")==0){
			iTween.MoveTo(unlockDialog,iTween.Hash("y",-1f,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f));
		}else if(selectedVehicle==3 && PlayerPrefs.GetInt("TotalEarning")>=Vehicle4Price && PlayerPrefs.GetInt("Vehicle4")==0){
			iTween.MoveTo(unlockDialog,iTween.Hash("y",-1f,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f));
		}else{
			iTween.MoveTo(cashDialog,iTween.Hash("y",-1f,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1.0f));
		}
	}
	/// <summary>
	/// Deducts the price and sets the vehicle's pref to 1. The next setLocks call recomputes
	/// isLocked from that pref.
	/// </summary>
	void unlockFunction(){
		if(selectedVehicle==1 && PlayerPrefs.GetInt("TotalEarning")>=Vehicle2Price){
			PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-Vehicle2Price);
			PlayerPrefs.SetInt("Vehicle2", 1);
			isLocked=true;
		}
		if(selectedVehicle==2 && PlayerPrefs.GetInt("TotalEarning")>=Vehicle3Price){
			PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-Vehicle3Price);
			PlayerPrefs.SetInt("Vehicle3", 1);
			isLocked=true;
		}
		if(selectedVehicle==3 && PlayerPrefs.GetInt("TotalEarning")>=Vehicle4Price){
			PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-Vehicle4Price);
			PlayerPrefs.SetInt("Vehicle4", 1);
			isLocked=true;
		}
	}
	/// <summary>
	/// isLocked and the lock image are reset and then set only for the current index; indices above
	/// 3 are never locked.
	/// </summary>
	void setLocks(){
		lockedImage.SetActive(false);
		isLocked=false;
		if(selectedVehicle==0 && PlayerPrefs.GetInt("Vehicle1")==0){
			lockedImage.SetActive(true);
			isLocked=true;
		}
		if(selectedVehicle==1 && PlayerPrefs.GetInt("Vehicle2")==0){
			lockedImage.SetActive(true);
			isLocked=true;
		}
		if(selectedVehicle==2 && PlayerPrefs.GetInt("Vehicle3")==0){
			lockedImage.SetActive(true);
			isLocked=true;
		}
		if(selectedVehicle==3 && PlayerPrefs.GetInt("Vehicle4")==0){
			lockedImage.SetActive(true);
			isLocked=true;
		}
	}
	/// <summary>
	/// Car_Specs is indexed with the same i, so it must be at least as long as the list passed in.
	/// </summary>
	void setAllGameObjectFalse(GameObject[] mlist){
		for(int i=0;i<mlist.Length;i++){
			mlist[i].gameObject.SetActive(false);
			Car_Specs[i].gameObject.SetActive(false);
		}
	}
	void setGameObjectActive(GameObject[] mlist, int n){
		Car_Specs[n].gameObject.SetActive(true);
		mlist[n].gameObject.SetActive(true);
	}
}
