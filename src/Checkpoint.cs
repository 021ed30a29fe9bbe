/*
 * Acts as a trigger checkpoint. When the player's vehicle enters with a listener subscribed, it
 * plays a pickup sound, advances the parent CheckpointController's shared counter, invokes
 * CheckpointActivated and adds random cash. Once the counter reaches the number of entries in
 * CheckpointsList, it shows FinalDestination. Its minimap item is removed on enable and re-enabled
 * half a second later.
 */
using System;
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    private void Start()
    {
    }

    private void OnEnable()
    {
        if (base.GetComponent<bl_MiniMapItem>())
        {
            base.GetComponent<bl_MiniMapItem>().DestroyItem(false);
        }
        // The method is invoked by its string name, so renaming EnableMe silently stops the
        // delayed re-enable.
        base.Invoke("EnableMe", 0.5f);
    }

    private void EnableMe()
    {
        if (base.GetComponent<bl_MiniMapItem>())
        {
            base.GetComponent<bl_MiniMapItem>().enabled = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.GetComponent<AIVehicle>())
        {
            // With no subscriber, or a non-player vehicle, only the minimap item is removed.
            if (this.CheckpointActivated != null && other.transform.root.GetComponent<AIVehicle>().vehicleStatus == VehicleStatus.Player)
            {
                if (SoundController.Instance)
                {
                    SoundController.Instance.PickUpSound();
                }
                base.GetComponentInParent<CheckpointController>().counter++;
                // All checkpoints under one controller share this counter. With 5 entries, the
                // fifth counted pickup activates FinalDestination.
                if (base.GetComponentInParent<CheckpointController>().counter >= base.GetComponentInParent<CheckpointController>().CheckpointsList.Length && this.FinalDestination)
                {
                    this.FinalDestination.SetActive(true);
                }
                print("Counter==" + base.GetComponentInParent<CheckpointController>().counter);
                this.CheckpointActivated();
                // The integer Range excludes its upper bound, so this adds 5 to 9.
                Constants.SetTotalCash(UnityEngine.Random.Range(5, 10));
            }
            if (base.GetComponent<bl_MiniMapItem>())
            {
                base.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            }
        }

        else if (other.gameObject.tag == "Player" && LevelManager._levelManager.selectedLevelNo == 2)
        {
            // This path is reached only when the entering root has no AIVehicle, and it leaves the
            // controller counter unchanged.
            if (SoundController.Instance)
            {
                SoundController.Instance.PickUpSound();
            }
            if (this.CheckpointActivated != null)
            {
                this.CheckpointActivated();
            }
            Constants.SetTotalCash(5);
            if (base.GetComponent<bl_MiniMapItem>())
            {
                base.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            }
        }
        Debug.Log("Activate");
    }

    private void OnDisable()
    {
        if (base.GetComponent<bl_MiniMapItem>())
        {
            base.GetComponent<bl_MiniMapItem>().DestroyItem(true);
        }
    }

    public Action CheckpointActivated;

    public GameObject FinalDestination;
}
