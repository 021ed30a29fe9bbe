/*
 * Checks the cash rules of Constants and the sound and music settings of SoundController, starting
 * on a new save.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the game's own new classes carry.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void CashIsPaidAsARewardAndSpent()
    {
        // SetTotalCash adds rather than replaces: 1000 plus 5 minus 300 gives 705.
        Constants.SetTotalCash(1000);
        Constants.SetTotalCash(5);
        Constants.ConsumeTotalCash(300);
        Assert.Equal(705, Constants.GetTotalCash());
    }

    [Fact]
    public void SoundsAndMusicPlayOnlyWhileTheirSettingIsOn()
    {
        Assert.True(Constants.isSoundOn() && Constants.isMusicOn());
        // A stored 1 turns the setting off, so the menu's music stays silent and a pickup prints
        // nothing. Storing 0 turns both back on, and StopMusicCheck then leaves the music playing.
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.SetInt("music", 1);
        Load("MainMenu");
        AudioSource music = Get<AudioSource>("SoundController");
        Assert.False(music.isPlaying);
        SoundController.Instance.PickUpSound();
        Assert.DoesNotContain("(sound:", Printed());

        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("music", 0);
        SoundController.Instance.PickUpSound();
        SoundController.Instance.MenuMusicPlay();
        Assert.Contains("(sound: PickUpSound)", Printed());
        Assert.True(music.isPlaying);
        SoundController.Instance.StopMusicCheck();
        Assert.True(music.isPlaying);
    }
}
