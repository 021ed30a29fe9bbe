/*
 * Acts as the start zone of the flying mission. When the player's root object walks in while no
 * mission is running, it switches LevelManager into FlyingMission and shows levelPoint, the target
 * hidden at Start. Entering by car or bike instead shows a prompt to leave the vehicle, and any
 * other entry shows the complete-selected-mission prompt. Deactivator hides every prompt 3 seconds
 * later, and playerTriggered follows whether the player is inside.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyingMissionScript : MonoBehaviour
{
    public int levelNo;
    public GameObject objPanel;
    public bool playerTriggered;
    public GameObject levelPoint;
    public GameObject sprite;
    public GameObject particle;

    void Start()
    {
        levelPoint.SetActive(false);
    }
    void OnTriggerEnter(Collider col)
    {
        print("New Level Trigger");

        // Tags are read from transform.root, so a collider on any child of the player or vehicle
        // counts as that object.
        if (col.gameObject.transform.root.tag == "Player" && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk && LevelManager._levelManager.levelState == LevelManager.LevelState.Default)
        {
            print("New Level Trigger at 7");
            LevelManager._levelManager.levelState = LevelManager.LevelState.FlyingMission;
            playerTriggered = true;
            levelPoint.SetActive(true);
        }

        else if (col.gameObject.transform.root.tag == "Driving" && LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive && LevelManager._levelManager.levelState == LevelManager.LevelState.Default)
        {
            GameUI.Instance.leftCar.SetActive(true);
            Invoke("Deactivator", 3f);
            print("Please Left The Car To Se;lect Mission");
            return;
        }
        else if (col.gameObject.transform.root.tag == "Biker" && LevelManager._levelManager.playerState == LevelManager.PlayerState.BikeDrive && LevelManager._levelManager.levelState == LevelManager.LevelState.Default)
        {
            GameUI.Instance.leftBike.SetActive(true);
            Invoke("Deactivator", 3f);
            print("Please Left The Bike To Se;lect Mission");
            return;
        }

        
        else
        {
            // Reached by any other collider as well, such as the player while a mission is already
            // running.
            GameUI.Instance.completeSelectedMission.SetActive(true);
            Invoke("Deactivator", 3f);
            print("Please Complete Selected Mission First");
        }
    }

    void Deactivator()
    {
        // Hides all four prompts whichever one was shown, including pickACar.
        GameUI.Instance.completeSelectedMission.SetActive(false);
        GameUI.Instance.leftBike.SetActive(false);
        GameUI.Instance.leftCar.SetActive(false);
        GameUI.Instance.pickACar.SetActive(false);
    }

    void Update()
    {
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.transform.root.tag == "Player")
        {
            playerTriggered = false;
        }
    }
}
