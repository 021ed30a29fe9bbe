/*
 * Runs a three-skin store screen. current indexes the skins, the popup images and PriceVal. The
 * next and previous arrows move current, and CheckItemPurchased then reads the "Turtle_N" prefs to
 * show either Buy or Select. Buying costs cash from Constants, or falls back to a rewarded video
 * when cash is short. The ad callback writes the same prefs as a cash purchase. Select saves
 * "Owned", which SkinChanger reads, then loads the GamePlay scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkinStoreManger : MonoBehaviour {

	public Text msg;

	public string[] Selectable_RC;
	public Text price;
	public Text buyPrice;

	public GameObject[] rCPopupImg;

	public int current;
	public GameObject BuyBtn;
	public GameObject SelectBtn;
	public GameObject unLockBtn;
	public GameObject nextBtn;
	public GameObject prvBtn;
	public bool canPurchase;
	/// <summary>
	/// Indexed by current, so it needs one price per skin. Skin 0 costs 0 because it starts out
	/// purchased.
	/// </summary>
	public int[] PriceVal = new int[] { 0, 10000, 20000};

	void Awake(){
		if (SoundController.Instance) {
			SoundController.Instance.MenuMusicPlay ();
		}
	}

	void Start () {
		current = 0;
		// The stored Turtle_1 string is used as a key name here. When no key of that name exists,
		// skin 1 is marked purchased.
		if (PlayerPrefs.HasKey (PlayerPrefs.GetString("Turtle_1", "Purchased")) == false) {
			PlayerPrefs.SetString("Turtle_1","Purchased");
			// current was just set to 0, so this branch shows Select and hides Buy.
			if(current == 0){
				BuyBtn.SetActive(false);
				SelectBtn.SetActive(true);
			}else{
				BuyBtn.SetActive(true);
				SelectBtn.SetActive(false);
			}
		}
		prvBtn.SetActive(false);
	}

	void SelectPlayer(int i){

		// Shows only the popup image at index i and hides the other two. An i outside 0–2 leaves
		// all three unchanged.
		if (i == 0) {
			rCPopupImg [1].SetActive (false);
			rCPopupImg [0].SetActive (true);
			rCPopupImg [2].SetActive (false);
		} 
		if (i == 1) {
			rCPopupImg [1].SetActive (true);
			rCPopupImg [0].SetActive (false);
			rCPopupImg [2].SetActive (false);
		} 
		if (i == 2) {
			rCPopupImg [1].SetActive (false);
			rCPopupImg [0].SetActive (false);
			rCPopupImg [2].SetActive (true);
		} 
		if (i == 0) {
			rCPopupImg [1].SetActive (false);
			rCPopupImg [0].SetActive (true);
			rCPopupImg [2].SetActive (false);
		}
		if (i == 1) {
			rCPopupImg [1].SetActive (true);
			rCPopupImg [0].SetActive (false);
			rCPopupImg [2].SetActive (false);
		}
		if (i == 2) {
			rCPopupImg [1].SetActive (false);
			rCPopupImg [0].SetActive (false);
			rCPopupImg [2].SetActive (true);
		}
	}
	// Update is called once per frame
	void Update () {
	}

	public void NextBtnClick(){
		if (SoundController.Instance) {
			SoundController.Instance.ButtonSoundPlay ();
		}
		// Example: from 0, current becomes 1, both arrows show, the buttons follow Turtle_2, and
		// buyPrice reads 10000. Reaching 2 hides the next arrow.
		if (current <= rCPopupImg.Length - 1) {
			current++;
			if (current == 2) {
				nextBtn.SetActive (false);
				CheckItemPurchased (current);
				SelectPlayer (current);
			} else {
				nextBtn.SetActive (true);
				prvBtn.SetActive (true);
				CheckItemPurchased (current);
				SelectPlayer (current);
			}
		}
		buyPrice.text = string.Empty + PriceVal[current];
	}
	public void prvBtnClick(){
		if (SoundController.Instance) {
			SoundController.Instance.ButtonSoundPlay ();
		}
		if (current > 0) {
			current--;
			// At 0 the buttons are set directly after the check, so skin 0 always shows Select.
			if (current == 0) {
				prvBtn.SetActive (false);
				CheckItemPurchased (current);
				BuyBtn.SetActive (false);
				SelectBtn.SetActive (true);
				SelectPlayer (current);
			} else {
				prvBtn.SetActive (true);
				nextBtn.SetActive (true);
				CheckItemPurchased (current);
				SelectPlayer (current);
			}
		}
		buyPrice.text = string.Empty + PriceVal[current];
	}

	public void UpdateUI(){
		CheckItemPurchased (current);
	}

	public void UnLockAll(){
		if (SoundController.Instance) {
			SoundController.Instance.ButtonSoundPlay ();
		}
		if (AdsManager.Instance && AdsManager.Instance.HasRewardedVideo ()) {
			// Subscribing before showing the ad lets the result reach
			// Instance_OnRewardedVideoCallBack. The handler unsubscribes itself, so each ad pays
			// out once.
			AdsManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
			AdsManager.Instance.ShowRewardedVideo (RewardType.unlockAll, 0);
		}
	}

	void Instance_OnRewardedVideoCallBack (RewardVideoResults _result, RewardType _rewardType, int _valueOfReward) {
		if (AdsManager.Instance) {
			// Unsubscribes on every result, including skipped or failed ones, so later ads from
			// other screens don't trigger this store.
			AdsManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
		}
		if (_result == RewardVideoResults.Finished && _rewardType == RewardType.unlockAll) {
			PlayerPrefs.SetString("Turtle_2","Purchased");
			PlayerPrefs.SetString("Turtle_3","Purchased");
			// "Owned" is written twice, so it ends as 2 and skin 3 becomes the selected one. This
			// branch also sets unlock_all and RemoveAds.
			PlayerPrefs.SetInt("Owned",1);
			PlayerPrefs.SetInt("Owned",2);
			PlayerPrefs.SetInt ("unlock_all", 1);
			PlayerPrefs.SetString ("RemoveAds", "true");
			HideBuyBtn ();
		}
		if (_result == RewardVideoResults.Finished && _rewardType == RewardType.t_red) {
			PlayerPrefs.SetString("Turtle_2","Purchased");
			PlayerPrefs.SetInt("Owned",1);
			UpdateUI();
		}
		if (_result == RewardVideoResults.Finished && _rewardType == RewardType.t_green) {
			PlayerPrefs.SetString("Turtle_3","Purchased");
			PlayerPrefs.SetInt("Owned",2);
			UpdateUI();
		}
	}

	public void HideBuyBtn(){
		BuyBtn.SetActive (false);
		unLockBtn.SetActive (false);
	}

	public void OnBuy_Clicked(){
		if (SoundController.Instance) {
			SoundController.Instance.ButtonSoundPlay ();
		}
		switch (current) {

		case 1:
			// Example: with 15000 cash, skin 1 (10000) is bought and 5000 remains. With 5000 cash,
			// a t_red rewarded video is offered instead, if one is ready.
			if (PriceVal[current] <= Constants.GetTotalCash()) {
				Constants.ConsumeTotalCash (PriceVal[current]);
				PlayerPrefs.SetString ("Turtle_2", "Purchased");
				PlayerPrefs.SetInt ("Owned", 1);
				UpdateUI ();
			} else if (AdsManager.Instance && AdsManager.Instance.HasRewardedVideo ()) {
				AdsManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
				AdsManager.Instance.ShowRewardedVideo (RewardType.t_red, 0);
			}
			break;

		case 2:
			if (PriceVal[current] <= Constants.GetTotalCash()) {
				Constants.ConsumeTotalCash (PriceVal[current]);
				PlayerPrefs.SetString ("Turtle_3", "Purchased");
				PlayerPrefs.SetInt ("Owned", 2);
				UpdateUI ();
			} else if (AdsManager.Instance && AdsManager.Instance.HasRewardedVideo ()) {
				AdsManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
				AdsManager.Instance.ShowRewardedVideo (RewardType.t_green, 0);
			}
			break;

		}
	}

	public void Select_Clicked(){
		if (SoundController.Instance) {
			SoundController.Instance.ButtonSoundPlay ();
		}
		switch (current) {

		case 0:
			PlayerPrefs.SetInt ("Owned", 0);
			// Each case saves the shown skin as the equipped one. SkinChanger applies it in the
			// next scene.
			price.text = "Selected";
			Debug.Log ("Current=="+current);
			break;

		case 1:
			PlayerPrefs.SetInt ("Owned", 1);
			price.text = "Selected";
			Debug.Log ("Current=="+current);
			break;

		case 2:
			PlayerPrefs.SetInt ("Owned", 2);
			price.text = "Selected";
			Debug.Log ("Current=="+current);
			break;

		}
		if (AdsManager.Instance) {
			// The interstitial request comes before the scene load, so the ad overlays the start
			// of GamePlay.
			AdsManager.Instance.ShowInterstitial ();
		}
		SceneManager.LoadScene ("GamePlay");
	}
		
	void CheckItemPurchased(int index){
		switch (index) {
		case 0:
			// Index 0 has no else branch. If Turtle_1 isn't "Purchased", the buttons keep their
			// previous state.
			if (PlayerPrefs.GetString ("Turtle_1") == "Purchased") {
				BuyBtn.SetActive (false);
				SelectBtn.SetActive (true);
				canPurchase = false;
			}
			break;
		case 1:
			if (PlayerPrefs.GetString ("Turtle_2") == "Purchased") {
				BuyBtn.SetActive (false);
				SelectBtn.SetActive (true);
				// canPurchase tracks the Buy button: true whenever Buy is shown.
				canPurchase = false;
			} else {
				BuyBtn.SetActive (true);
				SelectBtn.SetActive (false);
				canPurchase = true;
			}
			break;
		case 2:
			if (PlayerPrefs.GetString ("Turtle_3") == "Purchased") {
				BuyBtn.SetActive (false);
				SelectBtn.SetActive (true);
				canPurchase = false;
			} else {
				BuyBtn.SetActive (true);
				SelectBtn.SetActive (false);
				canPurchase = true;
			}
			break;
		}
	}

}
