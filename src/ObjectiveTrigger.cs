/*
 * When the player enters this trigger, it disables its own box collider, removes any minimap item,
 * and activates the next objective object. When a message and the level manager are present, it
 * also shows the message on the objective panel.
 */
using UnityEngine;

public class ObjectiveTrigger : MonoBehaviour
{
    public GameObject nextObject;
    public GameObject disableObjs;
    public string objectiveMsg;
    public GameObject arrow;
    public bool HideArrow;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // The collider is turned off first, so later entries cannot run the sequence again
            // while this object stays active.
            GetComponent<BoxCollider>().enabled = false;

            if(GetComponent<bl_MiniMapItem>())
                GetComponent<bl_MiniMapItem>().DestroyItem(true);

            if (nextObject != null)
            {
                nextObject.SetActive(true);

                if (objectiveMsg != null && LevelManager._levelManager != null)
                {
                    LevelManager._levelManager.ObjectiveTxt(objectiveMsg);
                    GameUI.Instance.ObjectivePanel.SetActive(true);

                    // Hiding the arrow and deactivating this object happen only in this branch,
                    // which needs a next object, a non-null message and a level manager.
                    if (HideArrow)
                    {
                        arrow.SetActive(false);
                        gameObject.SetActive(false);
                    }
                  }

                print("Mission Moved to next");
            }
        }
    }
}
