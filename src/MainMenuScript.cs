/*
 * Runs the main menu: it syncs the sound and music toggles from Constants, keeps the cash label
 * current, switches between the main, settings, quit and selection panels, and loads the GamePlay
 * scene. Ads go through AdsManager.Instance and sounds through SoundController.Instance, and each
 * call first checks that the instance exists. QuitButton, SettingButton, setSound and setMusic
 * play the click only when Constants.isSoundOn is true; the other buttons call ButtonSoundPlay
 * directly. Removing ads is granted by a finished rewarded video and stored as the PlayerPrefs
 * string RemoveAds.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
    public Text cashTxt;
    public GameObject quitPanel, mainMenuPanel, settingPanel, GenericPopup;
    public Text genericPopupText;

    public Toggle Sounds, Musics;
    public AudioSource MusicSource;
    public AudioClip ClickSound;

    public GameObject loading;
    public GameObject canvasObject;
    public GameObject selectionPanel;
    public GameObject moreGames;

    void Start()
    {
        soundSetting();
        musicSetting();
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowUnityMenuBanner();
        }

        // The flag is cleared here and nothing else is done with it.
        if (GameControl.isShowRemoveAds && AdsManager.Instance)
        {
            GameControl.isShowRemoveAds = false;

        }

        if (SoundController.Instance)
        {
            SoundController.Instance.MenuMusicPlay();
            print("Main_Menu_Music_On");
        }
    }

    void Update()
    {
        // Polled every frame, so a cash change made anywhere shows up without a refresh call.
        cashTxt.text = string.Empty + Constants.GetTotalCash();
    }
    public void QuitButton()
    {
        if (Constants.isSoundOn() && SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
        // Works as a back button: the first active panel in this order wins, so the main menu
        // opens the quit panel and each other panel returns to the main menu. If none of these
        // panels is active, nothing happens.
        if (mainMenuPanel.activeSelf == true)
        {
            quitPanel.SetActive(true);
            mainMenuPanel.SetActive(false);
            if (AdsManager.Instance)
            {
                AdsManager.Instance.ShowInterstitial();
            }
        }
        else if (settingPanel.activeSelf == true)
        {
            mainMenuPanel.SetActive(true);
            settingPanel.SetActive(false);
        }

        else if (quitPanel.activeSelf == true)
        {
            quitPanel.SetActive(false);
            mainMenuPanel.SetActive(true);
        }
        else if (selectionPanel.activeSelf == true)
        {
            mainMenuPanel.SetActive(true);
            selectionPanel.SetActive(false);
        }
    }



    public void SettingButton()
    {
        if (Constants.isSoundOn() && SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
        settingPanel.SetActive(true);
        mainMenuPanel.SetActive(false);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowInterstitial();
        }
    }

    public void SelectionPanelBtn()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
        selectionPanel.SetActive(true);
        mainMenuPanel.SetActive(false);
    }

    public void GamePlayButton()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
        // The scene is not loaded here; LoadGame does that.
        loading.SetActive(true);

        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowInterstitial();
        }
    }


    public void RemoveAds(string id)
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
        if (AdsManager.Instance && AdsManager.Instance.HasRewardedVideo())
        {
            // The handler is attached just before the video is shown and removes itself on its
            // first callback, whatever the result.
            AdsManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
            AdsManager.Instance.ShowRewardedVideo(RewardType.RemoveAds, 0);
        }
    }

    private void Instance_OnRewardedVideoCallBack(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward)
    {
        if (AdsManager.Instance)
        {
            // Detaching first means a later rewarded video shown from elsewhere does not reach
            // this handler.
            AdsManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
        }

        if (_result == RewardVideoResults.Finished && _rewardType == RewardType.RemoveAds)
        {
            // Only a finished video of type RemoveAds sets "RemoveAds" to "true".
            PlayerPrefs.SetString("RemoveAds", "true");
            genericPopupText.text = "Ads Removed Successfully !";
            GenericPopup.SetActive(true);
        }
    }
    private void Instance_OnItemPurchased(bool _result, string _productID)
    {
        if (_productID == "remove_ads")
        {
            if (_result)
            {
                PlayerPrefs.SetString("RemoveAds", "true");
            }
        }

        // Detaches after any purchase callback, whether or not the product matched.
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
        }
    }

    public void LoadGame()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowInterstitial();
            AdsManager.Instance.HideBanner();
        }
        // Loads by name, so a scene called GamePlay must be in the build.
        SceneManager.LoadScene("GamePlay");
    }

    public void More_Games()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
        moreGames.SetActive(true);
    }

    public void PrivacyPolicy()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
        Application.OpenURL("https://privacy-policy.example/");
    }

    public void PrivacyView()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
    }

    public void PrivacyCancel()
    {
    }

    public void YesQuit()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }

        // Ends the current process at once.
        Process.GetCurrentProcess().Kill();
    }

    public void NoQuit()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
        quitPanel.SetActive(false);
        mainMenuPanel.SetActive(true);
    }

    public void RateUs()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
        // Opens the app's store page, built from Application.identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    void musicSetting()
    {
        Musics.isOn = Constants.isMusicOn();

    }

    void soundSetting()
    {
        // Reads the stored setting back into the toggle, so the toggle shows what Constants
        // reports rather than what was clicked.
        Sounds.isOn = Constants.isSoundOn();

    }


    public void setSound(bool s)
    {
        // The click is checked against the setting before it changes: switching sound off still
        // clicks, while switching it on from off stays silent.
        if (Constants.isSoundOn() && SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
        if (s == true)
        {
            // On is stored as 0 and off as 1 under the key "sound"; the "music" key follows the
            // same pattern.
            PlayerPrefs.SetInt("sound", 0);
            soundSetting();
            print("Sound bool" + s);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
            soundSetting();
            print("Sound bool" + s);
        }

    }
    public void setMusic(bool m)
    {
        if (Constants.isSoundOn() && SoundController.Instance)
        {
            SoundController.Instance.ButtonSoundPlay();
        }
        if (m == true)
        {
            PlayerPrefs.SetInt("music", 0);

            musicSetting();
            // Turning music on restarts the menu music, and turning it off calls StopMusicCheck.
            if (SoundController.Instance)
            {
                SoundController.Instance.MenuMusicPlay();
            }

            print("Music bool" + m);
        }
        else
        {
            PlayerPrefs.SetInt("music", 1);
            musicSetting();
            if (SoundController.Instance)
            {
                SoundController.Instance.StopMusicCheck();
            }
            print("Music bool" + m);
        }
        print("Music is " + m);
    }
}
