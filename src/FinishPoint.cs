/*
 * Detects an object entering the finish trigger and, if it meets the current level's rule for a
 * player, plays the level-complete sound when a sound controller exists and reports the mission as
 * completed to the level manager.
 */
using UnityEngine;

public class FinishPoint : MonoBehaviour {

	public CheckpointController controler;

	// Use this for initialization
	void Start () {
	
	}

	private void OnTriggerEnter(Collider other)
	{
		print("Finish line Trigger with=" + other.gameObject.name);
        // Outside level 2, completion needs the root object to carry an AIVehicle with Player
        // status; the tag is not checked here.
        if (LevelManager._levelManager.selectedLevelNo != 2 && other.gameObject.transform.root.GetComponent<AIVehicle>() &&
            other.gameObject.transform.root.GetComponent<AIVehicle>().vehicleStatus ==  VehicleStatus.Player)
		{
			if(LevelManager._levelManager != null)
			{
                if (SoundController.Instance)
                {
                    SoundController.Instance.LevelCompleteSound();
                }

                LevelManager._levelManager.MisssionCompleted();
				print("Tasks Completed");
			}

		}//if ends here
          else if (other.gameObject.tag == "Player" && LevelManager._levelManager.selectedLevelNo == 2)
          {
            
              // On level 2, the Player tag alone decides completion, so a tagged object without an
              // AIVehicle still finishes.
              if (SoundController.Instance)
              {
                  SoundController.Instance.LevelCompleteSound();
              }
              if (LevelManager._levelManager != null)
              {
                 

                  LevelManager._levelManager.MisssionCompleted();
                  print("Tasks Completed");
              }

          }
          else if (other.gameObject.tag == "Player" && LevelManager._levelManager.selectedLevelNo == 4)
          {

              // Reached on level 4 only when the first test failed, for example a Player-tagged
              // object whose root has no player AIVehicle.
              if (SoundController.Instance)
              {
                  SoundController.Instance.LevelCompleteSound();
              }
              if (LevelManager._levelManager != null)
              {


                  LevelManager._levelManager.MisssionCompleted();
                  print("Tasks Completed");
              }
          }
      }//ontrigger

}//calss ends here
