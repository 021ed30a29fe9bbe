/*
 * Makes a collectible that reacts only to objects tagged "Player", then hides its collider and
 * mesh, removes its minimap marker, adds cash and deactivates itself two seconds later. Non-final
 * pickups reveal the next one in a chain; the final one plays particles and the level-complete
 * sound and reports the mission completed.
 */
using UnityEngine;

public class DimondPickup : MonoBehaviour
{
    /// <summary>
    /// Optional; stopped at Start and played only on the final pickup.
    /// </summary>
    public ParticleSystem prtcl;
    /// <summary>
    /// When unset, a non-final pickup ignores the player entirely.
    /// </summary>
    public GameObject nextdimond;
    public bool isFinal;

    // Start is called before the first frame update
    private void Start()
    {
        if (prtcl)
        {
            prtcl.Stop();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            if (isFinal)
            {
                if (SoundController.Instance)
                {
                    SoundController.Instance.PickUpSound();
                }
                if (GetComponent<bl_MiniMapItem>())
                {
                    GetComponent<bl_MiniMapItem>().DestroyItem(true);
                }
                if (prtcl)
                {
                    prtcl.Play();
                }
                Invoke("HideGameObject", 2);
                // Disabling these at once stops retriggering and hides the pickup while particles
                // keep playing until deactivation.
                gameObject.GetComponent<BoxCollider>().enabled = false;
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                if (SoundController.Instance)
                {
                    SoundController.Instance.LevelCompleteSound();
                }
                if (LevelManager._levelManager != null)
                {
                    LevelManager._levelManager.MisssionCompleted();
                    print("Tasks Completed");
                }
                Constants.SetTotalCash(5);
                Invoke("HideGameObject", 2);
            }
            else
            {
                if (nextdimond)
                {
                    nextdimond.SetActive(true);
                    if (SoundController.Instance)
                    {
                        SoundController.Instance.PickUpSound();
                    }
                    if (GetComponent<bl_MiniMapItem>())
                    {
                        GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    }
                    gameObject.GetComponent<BoxCollider>().enabled = false;
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                    // The integer Random.Range excludes its maximum, so this awards 5 to 19.
                    Constants.SetTotalCash(Random.Range(5, 20));
                    Invoke("HideGameObject", 2);
                }
            }
        }
    }

    /// <summary>
    /// Invoked by name, so renaming breaks the delayed hide.
    /// </summary>
    private void HideGameObject()
    {
        gameObject.SetActive(false);
    }
}
