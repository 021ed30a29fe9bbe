using UnityEngine;

/// <summary>
/// Race checkpoints in order: only the first shows at start, and passing one hides it and shows
/// the next.
/// </summary>
public class CheckpointController : MonoBehaviour
{
    public Checkpoint[] CheckpointsList;
    public int counter;

    void Start()
    {
        for (int i = 0; i < CheckpointsList.Length; i++)
        {
            Checkpoint current = CheckpointsList[i];
            Checkpoint next = i + 1 < CheckpointsList.Length ? CheckpointsList[i + 1] : null;
            current.gameObject.SetActive(i == 0);
            current.CheckpointActivated = () =>
            {
                current.gameObject.SetActive(false);
                if (next != null)
                {
                    next.gameObject.SetActive(true);
                }
            };
        }
    }
}
