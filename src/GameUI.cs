/*
 * Holds the gameplay UI objects other scripts show and write, such as the kill count and timer
 * text in GameControl. They reach it through the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay UI objects that the scripts show and write.
/// </summary>
public class GameUI : MonoBehaviour
{
    protected static GameUI _instance = null;

    public GameObject ObjectivePanel;
    public Text objectiveTxt;
    public Text killsTxt;
    public Text healthTxt;
    public Text timeTxt;
    public GameObject leftCar;
    public GameObject leftBike;
    public GameObject completeSelectedMission;
    public GameObject pickACar;
    public GameObject levelCompleteObj;
    public GameObject playerKilledObj;
    public Image sliderImg;
    public GameObject rampageKillImg;
    public GameObject time_UI;

    public static GameUI Instance
    {
        get
        {
            // The search result is cached in the static field. While no GameUI exists it stays
            // null, so the search runs again on the next access.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameUI)) as GameUI;
            }
            return _instance;
        }
    }
}
