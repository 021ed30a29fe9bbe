/*
 * Drives the main menu scene through typed send commands and checks panels, saved preferences,
 * cash and ad counters after each step. Every test starts from the MainMenu scene on a new save,
 * so cash, owned skins, vehicles and energy begin unset unless a test stores them first.
 * Video-gated buttons fail until a test calls LoadRewardedVideo on the ads singleton, which is how
 * the tests reach both of their branches. Tests that leave the menu then check the GamePlay scene
 * that loading brings up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Main menu, skin store, garage and vehicle controls, one test a job.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Runs after the base constructor has cleared the host and preferences, so each test sees the
    /// menu as a first launch would.
    /// </summary>
    public MenuTests()
    {
        Load("MainMenu");
    }

    /// <summary>
    /// Shortcut to the ads singleton whose banner flag and interstitial count the tests read.
    /// </summary>
    static AdsManager Ads { get { return AdsManager.Instance; } }

    [Fact]
    public void OpeningShowsCashSettingsMusicAndBanner()
    {
        Assert.Contains("Main_Menu_Music_On", Printed());
        Assert.Equal("0", TextOf("CashTxt"));
        Assert.True(Get<Toggle>("Sounds").isOn && Get<Toggle>("Musics").isOn);
        Assert.True(Get<AudioSource>("SoundController").isPlaying);
        Assert.True(Ads.bannerShowing);
        // SetTotalCash adds to the balance, so on a new save 0 becomes 250, and the label shows it
        // only after a short wait, not on the call itself.
        Constants.SetTotalCash(250);
        Run("wait 0.02");
        Assert.Equal("250", TextOf("CashTxt"));
    }

    [Fact]
    public void BackButtonOpensTheQuitPromptAndReturnsToTheMainPanel()
    {
        // The quit button works as a back button: from the main panel it opens the quit prompt and
        // shows one interstitial, and from the prompt, settings or selection panel it returns to
        // the main panel.
        Run("send MainMenu QuitButton");
        Assert.True(Active("QuitPanel") && !Active("MainMenuPanel"));
        Assert.Equal(1, Ads.interstitialsShown);
        Run("send MainMenu QuitButton");
        Assert.True(Active("MainMenuPanel") && !Active("QuitPanel"));
        Run("send MainMenu SettingButton", "send MainMenu QuitButton");
        Assert.True(Active("MainMenuPanel") && !Active("SettingPanel"));
        Run("send MainMenu SelectionPanelBtn", "send MainMenu QuitButton");
        Assert.True(Active("MainMenuPanel") && !Active("SelectionPanel"));
        Run("send MainMenu QuitButton", "send MainMenu NoQuit");
        Assert.True(Active("MainMenuPanel") && !Active("QuitPanel"));
    }

    [Fact]
    public void SettingsTurnSoundAndMusicOff()
    {
        Run("send MainMenu SettingButton");
        Assert.True(Active("SettingPanel"));
        // A false toggle stores 1 under sound, so 1 means off, and the later More_Games click then
        // prints no ButtonSound line.
        Run("send MainMenu setSound false");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.False(Get<Toggle>("Sounds").isOn);
        // Discards earlier output so the next check sees only what the click printed.
        Printed();
        Run("send MainMenu More_Games");
        Assert.DoesNotContain("ButtonSound", Printed());
        Run("send MainMenu setMusic false");
        Assert.False(Get<AudioSource>("SoundController").isPlaying);
        Run("send MainMenu setMusic true");
        Assert.True(Get<AudioSource>("SoundController").isPlaying);
    }

    [Fact]
    public void PlayOpensSelectionThenLoadingThenTheGame()
    {
        Run("send MainMenu SelectionPanelBtn");
        Assert.True(Active("SelectionPanel") && !Active("MainMenuPanel"));
        // GamePlayButton only shows the loading screen, and the scene changes on LoadGame.
        Run("send MainMenu GamePlayButton");
        Assert.True(Active("Loading"));
        Run("send MainMenu LoadGame");
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void RemoveAdsNeedsAVideoAndThenStopsAds()
    {
        // Without a loaded rewarded video the request leaves the RemoveAds key empty and opens no
        // popup.
        Run("send MainMenu RemoveAds remove_ads");
        Assert.Equal("", PlayerPrefs.GetString("RemoveAds"));
        Assert.False(Active("GenericPopup"));
        Ads.LoadRewardedVideo();
        Run("send MainMenu RemoveAds remove_ads");
        Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
        Assert.Equal("Ads Removed Successfully !", TextOf("GenericPopupText"));
        Assert.True(Active("GenericPopup"));
        // With ads removed, opening the quit prompt shows no interstitial, and a reloaded menu
        // shows no banner.
        Run("send MainMenu QuitButton");
        Assert.Equal(0, Ads.interstitialsShown);
        Load("MainMenu");
        Assert.False(Ads.bannerShowing);
    }

    [Fact]
    public void LinksShowMoreGamesAndOpenTheirAddresses()
    {
        Run("send MainMenu More_Games", "send MainMenu PrivacyPolicy", "send MainMenu RateUs");
        Assert.True(Active("MoreGames"));
        string printed = Printed();
        Assert.Contains("OpenURL https://privacy-policy.example/", printed);
        // The rate link is the store page for this app, built from Application.identifier.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, printed);
    }

    [Fact]
    public void SkinStoreBrowsesPricesAndOwnership()
    {
        // The second skin costs 10000 and is unowned on a new save, so Buy shows, while the first
        // skin is free and owned, so Select shows and the previous button is hidden there.
        Run("send MainMenu SelectionPanelBtn", "send SkinStore NextBtnClick");
        Assert.Equal("10000", TextOf("BuyPrice"));
        Assert.True(Active("BuyBtn") && !Active("SelectBtn") && Active("RCPopupImg1") && !Active("RCPopupImg0"));
        Run("send SkinStore prvBtnClick");
        Assert.Equal("0", TextOf("BuyPrice"));
        Assert.True(Active("SelectBtn") && !Active("BuyBtn") && Active("RCPopupImg0") && !Active("PrvBtn"));
    }

    [Fact]
    public void SkinStoreBuysWithEnoughCashOnly()
    {
        Constants.SetTotalCash(15000);
        // 15000 minus the second skin's 10000 leaves 5000, and with that the third skin is not
        // bought: no key, no charge, Buy still shown.
        Run("send MainMenu SelectionPanelBtn", "send SkinStore NextBtnClick", "send SkinStore OnBuy_Clicked");
        Assert.Equal(5000, Constants.GetTotalCash());
        Assert.Equal("Purchased", PlayerPrefs.GetString("Turtle_2"));
        Assert.True(Active("SelectBtn") && !Active("BuyBtn"));
        Run("send SkinStore NextBtnClick", "send SkinStore OnBuy_Clicked");
        Assert.Equal(5000, Constants.GetTotalCash());
        Assert.Equal("", PlayerPrefs.GetString("Turtle_3"));
        Assert.True(Active("BuyBtn"));
    }

    [Fact]
    public void UnlockAllWithAVideoOwnsEverySkin()
    {
        // Unlock all needs a loaded video, then marks the other skins Purchased and sets Owned to
        // 2, the third skin's index by the rule the next test shows.
        Ads.LoadRewardedVideo();
        Run("send MainMenu SelectionPanelBtn", "send SkinStore UnLockAll");
        Assert.Equal("Purchased", PlayerPrefs.GetString("Turtle_2"));
        Assert.Equal("Purchased", PlayerPrefs.GetString("Turtle_3"));
        Assert.Equal(2, PlayerPrefs.GetInt("Owned"));
        Assert.False(Active("BuyBtn") || Active("UnLockBtn"));
    }

    [Fact]
    public void SelectingAnOwnedSkinWearsItInTheGame()
    {
        PlayerPrefs.SetString("Turtle_2", "Purchased");
        // Owning the second skin lets Select store its index 1 in Owned and load GamePlay straight
        // away, where the body wears Skin1.
        Run("send MainMenu SelectionPanelBtn", "send SkinStore NextBtnClick", "send SkinStore Select_Clicked");
        Assert.Equal(1, PlayerPrefs.GetInt("Owned"));
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.Equal("Skin1", Get<SkinnedMeshRenderer>("Body").material.name);
    }

    [Fact]
    public void GarageBrowsesWrappingAroundAndGoesBack()
    {
        Run("send MainMenu SelectionPanelBtn");
        Assert.False(Active("Vehicle_CenterLock") || Active("LowerLock0"));
        Assert.True(Active("LowerLock1"));
        // Left from vehicle 0 wraps to vehicle 2, which is locked at 7000. Its index is saved as
        // SelectedVehicle even though Continue stays disabled, and Right wraps back to 0.
        Run("send Garage ArrowBtnClicked Left");
        Assert.True(Active("Vehicle2") && !Active("Vehicle0") && Active("Stats2") && Active("Vehicle_CenterLock"));
        Assert.Equal("7000", TextOf("VehicleBuy_txt"));
        Assert.False(Get<Button>("ContinueBtn").interactable);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedVehicle"));
        Run("send Garage ArrowBtnClicked Right");
        Assert.True(Active("Vehicle0") && Get<Button>("ContinueBtn").interactable);
        Run("send Garage BackBtnClicked");
        Assert.True(Active("MainCam") && !Active("VehicleSelection_UI"));
    }

    [Fact]
    public void GarageBuysAVehicleOnlyWithEnoughCash()
    {
        Constants.SetTotalCash(6500);
        // Right from vehicle 0 gives vehicle 1. Buying it saves Vehicle_1 as 1, and 6500 minus its
        // price leaves 500, so it costs 6000.
        Run("send MainMenu SelectionPanelBtn", "send Garage ArrowBtnClicked Right", "send Garage vehicleBuyBtnClicked");
        Assert.Equal("Do you want to buy this?", TextOf("MsgTxt"));
        Run("send PurchasingPopUp YesBtnClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle_1"));
        Assert.Equal(500, Constants.GetTotalCash());
        Assert.False(Active("Vehicle_CenterLock") || Active("PurchasingPopUp"));
        // With 500 left, vehicle 2 at 7000 is refused: the popup warns, and Yes neither saves
        // Vehicle_2 nor charges.
        Run("send Garage ArrowBtnClicked Right", "send Garage vehicleBuyBtnClicked");
        Assert.Equal("You don't have enough cash!", TextOf("MsgTxt"));
        Run("send PurchasingPopUp YesBtnClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("Vehicle_2"));
        Assert.Equal(500, Constants.GetTotalCash());
    }

    [Fact]
    public void GarageBuysAndPaintsAColour()
    {
        Constants.SetTotalCash(2000);
        // Colour 2 costs the whole 2000. Buying hides its buy button and makes the colour button
        // usable.
        Run("send MainMenu SelectionPanelBtn", "send Garage ColorBuyBtnClicked 2", "send PurchasingPopUp YesBtnClicked");
        Assert.Equal(0, Constants.GetTotalCash());
        Assert.False(Active("ColorBtn2"));
        Assert.True(Get<Button>("Color2").interactable);
        // Painting sets both the material and its texture on vehicle 0's body and saves the colour
        // index.
        Run("send Garage ColorClicked 2");
        MeshRenderer body = Get<MeshRenderer>("VehicleBody0");
        Assert.Equal("Paint2", body.material.name);
        Assert.Equal("Texture2", body.material.mainTexture.name);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedVehicleColor"));
    }

    [Fact]
    public void ContinueSpendsEnergyOrAsksForIt()
    {
        // With no Energy saved, Continue opens the message popup instead of loading, and
        // BackBtnPopUp closes it again.
        Run("send MainMenu SelectionPanelBtn", "send Garage ContinueBtnClicked");
        Assert.True(Active("MsgPopUp") && !Active("CarsPanel"));
        Run("send Garage BackBtnPopUp");
        Assert.True(Active("CarsPanel") && !Active("MsgPopUp"));
        PlayerPrefs.SetFloat("Energy", 3);
        // With 3 energy, Continue spends exactly one, leaving 2, and opens the loading panel.
        Run("send Garage ContinueBtnClicked");
        Assert.Equal(2, PlayerPrefs.GetFloat("Energy"));
        Assert.True(Active("LoadingPanel"));
    }

    [Fact]
    public void WatchingAVideoForEnergyStartsTheRun()
    {
        Run("send MainMenu SelectionPanelBtn", "send Garage WatchVideoGetEnergy");
        Assert.Equal("Video Not Available Check Your Internet Connection!", TextOf("EnergyMsg"));
        Ads.LoadRewardedVideo();
        // After a video is loaded the test returns to the main menu and reopens the garage before
        // asking again. The run then starts loading and the garage UI closes.
        Run("send MainMenu QuitButton", "send MainMenu SelectionPanelBtn", "send Garage WatchVideoGetEnergy");
        Assert.True(Active("LoadingPanel") && !Active("VehicleSelection_UI"));
    }

    [Fact]
    public void VehicleControlsSaveTheSchemeAndClose()
    {
        // Vehicle settings live in the GamePlay scene, so it is loaded after the constructor's
        // menu.
        Load("GamePlay");
        Run("send VehicleSettings ControlSelection tilt");
        Assert.Equal("tilt", PlayerPrefs.GetString("VehicleControl"));
        Assert.False(Active("VehicleSettings"));
        Obj("VehicleSettings").SetActive(true);
        // The panel closes on each choice, so it is reopened by hand first. Wheel is saved as
        // buttons.
        Run("send VehicleSettings ControlSelection wheel");
        Assert.Equal("buttons", PlayerPrefs.GetString("VehicleControl"));
    }
}
