/*
 * Knocks a rider off a bike when a punch or vehicle enters this trigger. It stops the AIVehicle
 * driving the bike, frees and pushes every child Rigidbody and turns on every child Collider. It
 * then counts the kill once, plays its hit sound, detaches the rider from the bike and removes the
 * rider 10 seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class bikerTrigger : MonoBehaviour
{
    public AIVehicle m_AIVehcle;
    private BikeComponents bc;
    private bool killcount;

    void Start()
    {
        bc = this.gameObject.GetComponentInParent<BikeComponents>();
        m_AIVehcle = this.gameObject.GetComponentInParent<AIVehicle>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Punch" || col.gameObject.tag == "Vehicle")
        {
            if (this.gameObject.transform )
            {
                if (m_AIVehcle)
                {
                    m_AIVehcle.enabled = false;
                }
                // Each child body becomes non-kinematic and gets a world-space +X impulse of 50,
                // so the rider falls as loose parts.
                foreach (Rigidbody rb in this.gameObject.transform.GetComponentsInChildren(typeof(Rigidbody)))
                {
                    rb.isKinematic = false;
                    rb.AddForce(new Vector3(50f, 0, 0), ForceMode.Impulse);
                }

                foreach (Collider coll in this.gameObject.transform.GetComponentsInChildren(typeof(Collider)))
                {
                    coll.enabled = true;
                }

                // The trigger can fire again during the 10 seconds before removal; killcount keeps
                // the counter from rising twice.
                if (!killcount)
                {
                    GameControl.manager.civilainKillCounter++;
                    GameUI.Instance.killsTxt.text = GameControl.manager.civilainKillCounter.ToString();
                    print("Kill biker ");
                    killcount = true;
                }
                if (Constants.isSoundOn())
                {
                    this.gameObject.GetComponent<AudioSource>().Play();
                }

                Destroy(gameObject, 10f);
                // Unparenting leaves the bike in place while only the rider is destroyed.
                this.gameObject.transform.parent = null;
                // This clears the driver on the rider's own bike, which Start found.
                if (bc && bc.driver)
                {
                    bc.driver = null;
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
