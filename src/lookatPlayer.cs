/*
 * Each frame, turns this object to face the object named pTarget, which is looked up once in
 * Start.
 */
using UnityEngine;

public class lookatPlayer : MonoBehaviour
{
    public GameObject player;
    void Start()
    {
        player = GameObject.Find("pTarget");
    }

    void Update()
    {
        if (player)
        {
            gameObject.transform.LookAt(player.transform);
        }
    }
}
