/*
 * Ends a mission when the right entrant reaches this point. In a running car mission, the vehicle
 * arriving completes the level at once. In a flying mission, the player on foot starts a 2 second
 * delay, after which LevelComplete does the same work. Completing re-enables the start zone's
 * BoxCollider in the parent and shows its sprite and particle. It also sets the level state to
 * Complete, shows the complete panel, passes 1000 to Constants.SetTotalCash, swaps the current
 * audio for the complete sound and asks for an interstitial ad.
 */
using UnityEngine;

public class LevelCompletePoint : MonoBehaviour
{
    SoundController sC;
    public GameObject sprite;
    public GameObject particle;
    public GameObject levelCompletePartcale;
    void Start()
    {
        sC = FindObjectOfType<SoundController>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (LevelManager._levelManager.levelState == LevelManager.LevelState.Start && LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive)
        {
            if (col.gameObject.transform.root.tag == "Driving")
            {
                if (LevelManager._levelManager.tempVehicle != null)
                {
                    // Making the stored vehicle kinematic stops it at the point.
                    LevelManager._levelManager.tempVehicle.GetComponent<Rigidbody>().isKinematic = true;
                }
                base.GetComponentInParent<checkPoint>().GetComponent<BoxCollider>().enabled = true;
                sprite.GetComponent<SpriteRenderer>().enabled = true;
                particle.SetActive(true);
                sprite.SetActive(true);
                // Deactivates the first LevelPoints object found in the scene along with this
                // point.
                FindObjectOfType<LevelPoints>().gameObject.SetActive(false);
                // The method keeps running after its object is deactivated, so the remaining steps
                // still take effect.
                this.gameObject.SetActive(false);
                LevelManager._levelManager.levelState = LevelManager.LevelState.Complete;
                GameUI.Instance.levelCompleteObj.SetActive(true);
                Constants.SetTotalCash(1000);
                print("Level Complete");

                if (sC != null)
                {
                    // Stopping the controller's own AudioSource first keeps the earlier music from
                    // playing over the complete sound.
                    sC.GetComponent<AudioSource>().Stop();
                    sC.LevelCompleteSound();
                }
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.ShowInterstitial();
                }
            }
        }

        else if (LevelManager._levelManager.levelState == LevelManager.LevelState.FlyingMission)
        {
            // Each collider of the player enters on its own; only the first schedules LevelComplete.
            if ((LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk) && col.gameObject.transform.root.tag == "Player" && !IsInvoking("LevelComplete"))
            {
                if (sC)
                {
                    sC.PickUpSound();
                }

                levelCompletePartcale.SetActive(true);
                Invoke("LevelComplete", 2f);
            }
        }
    }

    void LevelComplete()
    {
        // Here the parent must hold FlyingMissionScript, while the car path needs a checkPoint
        // parent.
        GetComponentInParent<FlyingMissionScript>().GetComponent<BoxCollider>().enabled = true;
        sprite.GetComponent<SpriteRenderer>().enabled = true;
        particle.SetActive(true);
        sprite.SetActive(true);
        levelCompletePartcale.SetActive(false);
        LevelManager._levelManager.levelState = LevelManager.LevelState.Complete;
        GameUI.Instance.levelCompleteObj.SetActive(true);
        print("level complete");
        Constants.SetTotalCash(1000);
        print("Level Complete");
        if (sC)
        {
            sC.GetComponent<AudioSource>().Stop();
        }
       
        if (sC != null)
        {
            sC.LevelCompleteSound();
        }
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowInterstitial();
        }
        this.gameObject.SetActive(false);
    }

}
