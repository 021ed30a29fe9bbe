/*
 * Marks a mission start point. When the player enters, it records its levelNo as LevelManager's
 * selected level and hides its own marker. It also removes the minimap icons of itself and the
 * other checkpoints and hides those checkpoints; leaving resets and hides the shared progress
 * slider. Update shows the slider while the player stays inside and watches
 * LevelManager.isMissionStart. When that flag is true, AssignMission starts the selected level
 * and, for Fight and Race levels, shows timer UI and removes spawned police. UnAssignMission
 * undoes the UI and state changes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class checkPoint : MonoBehaviour
{
    /// <summary>
    /// Each checkpoint assigns itself in Awake, so with several in the scene this holds whichever
    /// woke last.
    /// </summary>
    public static checkPoint instance = null;

    public int levelNo;
    /// <summary>
    /// Blocks further enter handling until the player leaves, so one stay selects the level only
    /// once.
    /// </summary>
    bool isMissionActive;

    public GameObject hide_me;

    public GameObject other1;
    public GameObject othrer2;
    public GameObject other3;
    public GameObject other4;

    public static bool isAssigned;

    void Awake()
    {
        instance = this;
        isAssigned = false;
        isMissionActive = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (isMissionActive)
        {
            return;
        }

        if (LevelManager._levelManager.levelState == LevelManager.LevelState.Default &&
            LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive)
        {
            if (col.gameObject.transform.root.tag == "Driving")
            {
            }
        }

        // This compares the collider's own tag, not the root tag used elsewhere, so only a
        // collider on the object tagged Player itself selects the level.
        if (col.gameObject.tag == "Player")
        {
            LevelManager._levelManager.selectedLevelNo = levelNo;
            print("Selected Level No: " + LevelManager._levelManager.selectedLevelNo);
            isMissionActive = true;

            if (hide_me != null)
            {
                hide_me.SetActive(false);
            }
            // This removes the minimap icons of this checkpoint and the other checkpoints, then
            // hides the other checkpoints. The first three must be set; other4 may be left empty.
            if (other1 && othrer2 && other3)
            {
                other1.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                othrer2.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                other3.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                if (other4)
                {
                    other4.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                }
                
                GetComponent<bl_MiniMapItem>().DestroyItem(true);

                other1.SetActive(false);
                othrer2.SetActive(false);
                other3.SetActive(false);
                if (other4)
                {
                    other4.SetActive(false);
                }
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            GameUI.Instance.ObjectivePanel.SetActive(false);
            isMissionActive = false;
            GameUI.Instance.sliderImg.fillAmount = 0;
            GameUI.Instance.sliderImg.gameObject.SetActive(false);

        }
    }

    void Update()
    {
        if (isMissionActive)
        {
            // Image.fillAmount stays within 0 to 1, so in practice this shows the slider whenever
            // the mission flag is set.
            if (GameUI.Instance.sliderImg.fillAmount <= 1)
            {
                if (!GameUI.Instance.sliderImg.gameObject.activeSelf)
                {
                    GameUI.Instance.sliderImg.gameObject.SetActive(true);
                }

            }
        }

        // Clearing the flag right after the call makes AssignMission run once per request, even
        // with several checkpoints active. Whichever checkpoint updates first handles it, and all
        // of them read the same selectedLevelNo.
        if (LevelManager._levelManager.isMissionStart)
        {
            AssignMission();
            print("_isMissionStart");
            LevelManager._levelManager.isMissionStart = false;
        }
    }

    void AssignMission()
    {
        LevelManager._levelManager.levelState = LevelManager.LevelState.Start;
        LevelManager._levelManager.isMissionStart = false;
        GameControl.manager.MissionReset(false);
        print("Assign Mission");
        GameUI.Instance.sliderImg.fillAmount = 0;

        // selectedLevelNo indexes levels directly, so each checkpoint's levelNo must be a valid
        // index into that list.
        if (LevelManager._levelManager.levels[LevelManager._levelManager.selectedLevelNo].levelType == LevelManager.LevelType.Fight)
        {
            if (LevelManager._levelManager.levels[LevelManager._levelManager.selectedLevelNo].isTimer)
            {
                GameUI.Instance.time_UI.SetActive(true);
            }
            GameUI.Instance.rampageKillImg.SetActive(true);
            DeactivePolice();
        }

        if (LevelManager._levelManager.levels[LevelManager._levelManager.selectedLevelNo].levelType == LevelManager.LevelType.Race)
        {
            GameUI.Instance.time_UI.SetActive(true);
            DeactivePolice();
        }
    }

    public void UnAssignMission()
    {
        // Passes true where AssignMission passes false, and hides timer UI for the same level
        // types that AssignMission showed it for.
        GameControl.manager.MissionReset(true);
        print("UnAssign Mission");
        LevelManager._levelManager.levelState = LevelManager.LevelState.Default;
        LevelManager._levelManager.isMissionStart = false;
        GameUI.Instance.sliderImg.fillAmount = 0;
        if (LevelManager._levelManager.levels[LevelManager._levelManager.selectedLevelNo].levelType == LevelManager.LevelType.Fight)
        {
            if (LevelManager._levelManager.levels[LevelManager._levelManager.selectedLevelNo].isTimer)
            {
                GameUI.Instance.time_UI.SetActive(false);
            }
            GameUI.Instance.rampageKillImg.SetActive(false);
        }

        if (LevelManager._levelManager.levels[LevelManager._levelManager.selectedLevelNo].levelType == LevelManager.LevelType.Race)
        {
            GameUI.Instance.time_UI.SetActive(false);
        }
    }


    IEnumerator StopTimerCoroutine()
    {
        yield return new WaitUntil(()=>((!LevelManager._levelManager.levels[LevelManager._levelManager.selectedLevelNo].isTimer)));
        StopCoroutine("StopTimerCoroutine");
        StopCoroutine(GameControl.manager.StartTimer());
        print("StopTimerCoroutine");
    }

    void DeactivePolice()
    {
        if (GameControl.manager.police != null)
        {
            var listofGamesObjects = GameObject.FindGameObjectsWithTag("Human");
            if (listofGamesObjects != null)
            {
                foreach (GameObject obj in listofGamesObjects)
                {
                    // Instances spawned from a prefab named Police carry the name Police(Clone),
                    // so only those are destroyed; the object held in GameControl.manager.police
                    // is removed only if it has that name too. Destroy with a delay of 0 takes
                    // effect at the end of the frame.
                    if (obj.gameObject.name == "Police(Clone)")
                    {
                        Destroy(obj, 0);
                    }
                }
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
    }
}
