using UnityEngine;

/// <summary>
/// Holds the levels and the state of the player and of the running level. While no level runs and
/// the player stands in a mission checkpoint (the slider shows), it fills the slider; when it is
/// full, isMissionStart tells the checkpoint to start the mission.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager _levelManager;
    const float MissionStartSeconds = 3f;

    public enum PlayerState { Walk, CarDrive, BikeDrive, Fly }
    public enum LevelState { Default, Start, Main, RampageStart, FlyingMission, Complete, Failed }
    public enum LevelType { Fight, Race }

    [System.Serializable]
    public class Level
    {
        public LevelType levelType;
        public bool isTimer;
    }

    public Level[] levels;
    public int selectedLevelNo;
    public PlayerState playerState;
    public LevelState levelState;
    public bool isDead;
    public bool isMissionStart;
    public GameObject tempVehicle;

    void Awake()
    {
        _levelManager = this;
    }

    void Update()
    {
        if (levelState == LevelState.Default && GameUI.Instance.sliderImg.gameObject.activeSelf)
        {
            GameUI.Instance.sliderImg.fillAmount += Time.deltaTime / MissionStartSeconds;
            if (GameUI.Instance.sliderImg.fillAmount >= 1)
            {
                isMissionStart = true;
            }
        }
    }

    public void ObjectiveTxt(string msg)
    {
        GameUI.Instance.objectiveTxt.text = msg;
    }

    public void UpdatePlayerHealth()
    {
        GameUI.Instance.healthTxt.text = PlayerDamage.Instance.playerHealth.ToString();
        if (PlayerDamage.Instance.playerHealth <= 0)
        {
            isDead = true;
        }
    }

    public void MisssionCompleted()
    {
        levelState = LevelState.Complete;
        GameUI.Instance.levelCompleteObj.SetActive(true);
    }
}
