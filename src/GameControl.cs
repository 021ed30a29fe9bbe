using System.Collections;
using UnityEngine;

public enum ControlMode { simple, touch }

/// <summary>
/// Control scheme, the police officer, the kill count of the running mission and its timer.
/// </summary>
public class GameControl : MonoBehaviour
{
    public static GameControl manager;
    public static bool jump;
    public static bool isShowRemoveAds;

    public ControlMode controlMode;
    public GameObject police;
    public int civilainKillCounter;

    void Awake()
    {
        manager = this;
    }

    /// <summary>
    /// The on-screen jump button; ThirdPersonUserControl clears the flag when it reads it.
    /// </summary>
    public void Jump()
    {
        jump = true;
    }

    /// <summary>
    /// Clears the kill count. A mission that starts (false) on a timer level starts the timer.
    /// </summary>
    public void MissionReset(bool isReset)
    {
        civilainKillCounter = 0;
        GameUI.Instance.killsTxt.text = civilainKillCounter.ToString();
        if (!isReset && LevelManager._levelManager.levels[LevelManager._levelManager.selectedLevelNo].isTimer)
        {
            StartCoroutine(StartTimer());
        }
    }

    /// <summary>
    /// Shows the seconds the mission has run while the level is in Start.
    /// </summary>
    public IEnumerator StartTimer()
    {
        int seconds = 0;
        while (LevelManager._levelManager.levelState == LevelManager.LevelState.Start)
        {
            GameUI.Instance.timeTxt.text = seconds.ToString();
            yield return new WaitForSeconds(1f);
            seconds++;
        }
    }
}
