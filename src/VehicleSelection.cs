/*
 * Drives the vehicle picker. Counter selects the shown vehicle, its body, its stats panel and its
 * price. Lock state is stored per vehicle as "Vehicle_i" and per color as "Color_i" (1 = owned).
 * Browsing also saves "SelectedVehicle", and picking a color saves "SelectedVehicleColor".
 * Purchases go through a shared PurchasingPopUp whose flags this class sets, and Continue spends
 * one Energy point before opening the loading panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {

	public GameObject[] vehicleList;
	public GameObject[] vehicleBodyList;
	public Material[] vehicleMaterialList;
	/// <summary>
	/// Indexed by Counter, so its length must cover vehicleList.
	/// </summary>
	int[] vehiclePriceList = new int[] {5000, 6000, 7000, 8000, 10000};
	/// <summary>
	/// Indexed by ColorCounter, the color index passed to ColorBuyBtnClicked.
	/// </summary>
	int[] colorPriceList = new int[] {1000, 1500, 2000, 2500, 3000};
	[HideInInspector]
	public int Counter;
	[HideInInspector]
	public int ColorCounter;

	SoundController soundController;

	public GameObject loadingPanel;
	public GameObject vehicleSelection_UI;
	public GameObject MsgPopUp;
	public GameObject carsPanel;
	public GameObject mainCam;
	public Text EnergyMsg;

	public GameObject[] vehicle_LowerLockList;
	public GameObject[] ColorBtnList;
	public GameObject[] ColorList;
	public GameObject vehicle_CenterLock;
	public GameObject buyBtn;
	public GameObject continueBtn;
	public Text vehicleBuy_txt;
	public GameObject[] StatsList;
	public GameObject purchasingPopUp;

	/// <summary>
	/// Set in OnEnable by IsVideoAdsAvailable and read by WatchVideoGetEnergy.
	/// </summary>
	AdsType video_Via;


	enum AdsType{
		heyzap,
		unityAds,
		nul
		}

	void OnEnable(){
		// Starts 1 second after enabling and repeats every 3 seconds until OnDisable cancels it.
		InvokeRepeating ("HideBanner", 1.0f, 3.0f);
		IsVideoAdsAvailable ();
		EnergyMsg.text = "You Don't have enough energy to play \n watch video to get energy";
		int getColor = PlayerPrefs.GetInt ("SelectedVehicleColor", 0);
		// Reapplies the saved color to the current body each time the screen is enabled.
		vehicleBodyList [Counter].GetComponent <MeshRenderer> ().material = vehicleMaterialList [getColor];
	}
	void OnDisable(){
		CancelInvoke ("HideBanner");
	}

	void HideBanner(){

		Debug.Log ("In hide banner vehicle");
	}

	// Use this for initialization
	void Awake () {
		// Awake runs before Start. On a first run the "Vehicle_i" prefs don't exist yet, so
		// vehicle 0 reads as locked here. Start then creates the prefs and calls CenterLock again.
		ShowVehicle ();
		CenterLock ();
		ColorEnable ();
		StatsShow ();
		soundController = FindObjectOfType<SoundController> ();
	}
	
	void Start () {
		InitVehicleLock ();
		VehicleLowerLocksEnable ();
		CenterLock ();
		ColorEnable ();
	}

	void InitVehicleLock(){
		
		// Runs only when "Vehicle_0" is absent, on the first launch. Vehicle 0 is then unlocked
		// and the others are locked.
		if (!PlayerPrefs.HasKey ("Vehicle_0")) {
			for (int i = 0; i < vehicle_LowerLockList.Length; i++) {
				if(i == 0){
					PlayerPrefs.SetInt ("Vehicle_"+i, 1);
					continue;
				}
				PlayerPrefs.SetInt ("Vehicle_"+i, 0);
			}
		}
	}


	void VehicleLowerLocksEnable(){
		for (int i = 0; i < vehicle_LowerLockList.Length; i++) {
			// An unset pref reads as 0, so a vehicle shows its small lock unless it was unlocked.
			if(PlayerPrefs.GetInt ("Vehicle_" + i) == 0)
				vehicle_LowerLockList [i].SetActive (true);
			else
				vehicle_LowerLockList [i].SetActive (false);
		}
	}

	public void ArrowBtnClicked(string arrowName){
		if (arrowName.Equals ("Left")) {
			// The index wraps around. With 5 vehicles, Left from 0 gives 4 and Right from 4 gives
			// 0. Any name other than "Left" moves right.
			if (Counter == 0) {
				Counter = vehicleList.Length;
			}
			Counter--;
			ShowVehicle ();
		} else {
			if (Counter == (vehicleList.Length - 1)) {
				Counter= -1;
			}
			Counter++;
			ShowVehicle();
		}
		if (soundController != null) {
			soundController.ButtonSoundPlay ();
		}

	}

	void ShowVehicle(){
		for (int i = 0; i < vehicleList.Length; i++) {
			vehicleList [i].SetActive (false);
		}
		vehicleList [Counter].SetActive (true);
		// Browsing alone saves the shown vehicle as selected, even if it is locked. The Continue
		// button stays disabled for a locked one.
		SetSelectedVehicle (Counter);
		StatsShow ();
		CenterLock ();
		ColorEnable ();
	}

	public void ColorClicked(int index){
		vehicleBodyList [Counter].GetComponent <MeshRenderer> ().material = vehicleMaterialList [index];
		if (soundController != null) {
			soundController.ButtonSoundPlay ();
		}
		SetSelectedVehicleColor (index);
		// Only indices 0–4 reach Material_changer. Any other index still changes the body material
		// and the saved color.
		if (index == 0) {
			vehicleList [Counter].GetComponent<Material_changer> ().MaterialTexturesChange (0);
		} else if (index == 1) {
			vehicleList [Counter].GetComponent<Material_changer> ().MaterialTexturesChange (1);
		} else if (index == 2) {
			vehicleList [Counter].GetComponent<Material_changer> ().MaterialTexturesChange (2);
		} else if (index == 3) {
			vehicleList [Counter].GetComponent<Material_changer> ().MaterialTexturesChange (3);
		} else if (index == 4) {
			vehicleList [Counter].GetComponent<Material_changer> ().MaterialTexturesChange (4);
		}
	}

	public void DirectVehicleShow(int index){
		Counter = index;
		ShowVehicle ();
		if (soundController != null) {
			soundController.ButtonSoundPlay ();
		}

	}

	void StatsShow(){
		for (int i = 0; i < StatsList.Length; i++) {
			StatsList [i].SetActive (false);
		}
		StatsList [Counter].SetActive (true);
	}

	public void ContinueBtnClicked(){
		if (soundController != null) {
			soundController.ButtonSoundPlay ();
		}
		int minEnergy = 0;
		// With UnlimitedEnergy, Energy must be above 10 and is never decreased. Otherwise Energy
		// must be above 0 and drops by 1. For example, Energy 1 becomes 0 and the loading panel
		// opens.
		if (PlayerPrefs.GetInt ("UnlimitedEnergy") == 1) {
			minEnergy = 10;
		}
		if (PlayerPrefs.GetFloat ("Energy") > minEnergy) {
			if (PlayerPrefs.GetInt ("UnlimitedEnergy") != 1) {
				PlayerPrefs.SetFloat ("Energy", PlayerPrefs.GetFloat ("Energy") - 1);
			}
			loadingPanel.SetActive (true);
			vehicleSelection_UI.SetActive (false);
		} else {
			carsPanel.SetActive (false);
			MsgPopUp.SetActive (true);
		}
		print ("CurrEnergy Reduce Time " + PlayerPrefs.GetFloat ("Energy"));
	}

	public void WatchVideoGetEnergy(){
		if (soundController != null) {
			soundController.ButtonSoundPlay ();
		}
		// The heyzap branch does nothing. Only the unityAds value shows a video.
		if (video_Via == AdsType.heyzap) {

		} else if (video_Via == AdsType.unityAds) {
			AdsManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
			AdsManager.Instance.ShowRewardedVideo (RewardType.energy, 1);
		} else {
			EnergyMsg.text = "Video Not Available Check Your Internet Connection!";
		}
		print ("video_Via " + video_Via);
	}

	public void BackBtnPopUp(){
		if (soundController != null) {
			soundController.ButtonSoundPlay ();
		}
		MsgPopUp.SetActive (false);
		carsPanel.SetActive (true);
	}

	public void BackBtnClicked(){
		if (soundController != null) {
			soundController.ButtonSoundPlay ();
		}
		vehicleSelection_UI.SetActive (false);
		mainCam.SetActive (true);
	}

	/// <summary>
	/// Only flags the popup. isPurchase records whether cash covers colorPriceList[index], and
	/// PurchasingType false marks this as a color purchase rather than a vehicle.
	/// </summary>
	public void ColorBuyBtnClicked(int index){
		ColorCounter = index;
		if (Constants.GetTotalCash () >= colorPriceList [index]) {
			purchasingPopUp.GetComponent<PurchasingPopUp> ().isPurchase = true;
			print ("buy success");
		} else {
			purchasingPopUp.GetComponent<PurchasingPopUp> ().isPurchase = false;
			print ("not buy");
		}
		purchasingPopUp.SetActive (true);
		purchasingPopUp.GetComponent<PurchasingPopUp> ().PurchasingType = false;
	}

	public void vehicleBuyBtnClicked(){
		if (Constants.GetTotalCash () >= vehiclePriceList [Counter]) {
			purchasingPopUp.GetComponent<PurchasingPopUp> ().isPurchase = true;
		} else {
			purchasingPopUp.GetComponent<PurchasingPopUp> ().isPurchase = false;
		}
		purchasingPopUp.SetActive (true);
		purchasingPopUp.GetComponent<PurchasingPopUp> ().PurchasingType = true;
	}

	public void UnlimitedEnergyClicked(){
		if (soundController != null) {
			soundController.ButtonSoundPlay ();
		}
	}

	public void SetSelectedVehicle(int index){
		PlayerPrefs.SetInt ("SelectedVehicle", index);
	}

	public void SetSelectedVehicleColor(int index){
		PlayerPrefs.SetInt ("SelectedVehicleColor", index);
	}

	public void MaterialTexturesChange(int index){
		PlayerPrefs.SetInt ("MaterialTexturesChange", index);

			
	}

	public void PurchaseActiveVehicle(){
		// Unlocks and charges for the vehicle at the current Counter, so Counter must not change
		// while the popup is open.
		PlayerPrefs.SetInt ("Vehicle_"+Counter, 1);
		Constants.ConsumeTotalCash (vehiclePriceList [Counter]);
		CenterLock ();
		VehicleLowerLocksEnable ();
	}

	public void PurchaseActiveColor(){
		// Charges the price of ColorCounter, the color last passed to ColorBuyBtnClicked.
		PlayerPrefs.SetInt ("Color_"+ColorCounter, 1);
		Constants.ConsumeTotalCash (colorPriceList [ColorCounter]);
		ColorEnable ();
	}

	void ColorEnable(){
		for (int i = 0; i < ColorBtnList.Length; i++) {
			// ColorBtnList and ColorList are read in parallel, so ColorList needs at least as many
			// entries. A locked color shows its buy button and disables the swatch.
			if (PlayerPrefs.GetInt ("Color_" + i) == 0) {
				ColorBtnList [i].SetActive (true);
				ColorList [i].GetComponent<Button> ().interactable = false;
			} else {
				ColorBtnList [i].SetActive (false);
				ColorList [i].GetComponent<Button> ().interactable = true;
			}
		}
	}

	void CenterLock(){
		if (PlayerPrefs.GetInt ("Vehicle_" + Counter) == 0) {
			vehicle_CenterLock.SetActive (true);
			buyBtn.SetActive (true);
			// A locked vehicle shows the big lock and the Buy button and disables Continue. The
			// price text is updated either way.
			continueBtn.GetComponent<Button> ().interactable = false;
		} else {
			vehicle_CenterLock.SetActive (false);
			buyBtn.SetActive (false);
			continueBtn.GetComponent<Button> ().interactable = true;
		}
		vehicleBuy_txt.text = vehiclePriceList [Counter].ToString ();
	}

	void VideoResultComplete(){
		loadingPanel.SetActive (true);
		vehicleSelection_UI.SetActive (false);
	}

	void Instance_OnRewardedVideoCallBack (RewardVideoResults _result, RewardType _rewardType, int _valueOfReward) {
		// Unsubscribes before checking the result, so each video triggers this handler once. A
		// finished energy video goes straight to loading without changing Energy.
		AdsManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
		if (_result == RewardVideoResults.Finished && _rewardType == RewardType.energy) {
			VideoResultComplete ();
		}
	}

	void IsVideoAdsAvailable(){
		// Checked only on enable, so a video that becomes ready later isn't seen until the screen
		// is re-enabled.
		if (AdsManager.Instance && AdsManager.Instance.HasRewardedVideo ()) {
			video_Via = AdsType.unityAds;
		} else {
			video_Via = AdsType.nul;
		}
	}
}
