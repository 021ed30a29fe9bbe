/*
 * Deals melee damage from the object it sits on when that object collides with a character.
 * Objects tagged Human take damage through CivilianDamage: the police always take 100, and
 * everyone else takes dmgAmount. Objects tagged Enemy take 50 through EnemyController. Each hit
 * adds a world-space impulse of 100 along +Z and plays the punch sound.
 */
using UnityEngine;

public class FightDamageManager : MonoBehaviour
{
    public float dmgAmount;
    SoundController sC;
    void Start()
    {
        sC = FindObjectOfType<SoundController>();
    }

    void OnCollisionEnter(Collision col)
    {
        ContactPoint contact = col.contacts[0];

        if (col.gameObject.tag == "Human")
        {
            if (GameControl.manager.police == col.gameObject)
            {
                // Human and Enemy targets must carry the damage component and a Rigidbody, since
                // neither GetComponent result is checked.
                col.gameObject.GetComponent<CivilianDamage>().Damage(100f);
                col.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, 100f), ForceMode.Impulse);
                if (sC != null)
                {
                    sC.PunchHitSound();
                }
            }
            else
            {
                col.gameObject.GetComponent<CivilianDamage>().Damage(dmgAmount);
                col.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, 100f), ForceMode.Impulse);
                print("Damage Collider Trigger");

                if (sC != null)
                {
                    sC.PunchHitSound();
                }
            }
        }
        if (col.gameObject.tag.Equals("Enemy"))
        {
            col.gameObject.GetComponent<EnemyController>().Damage(50f);
            col.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, 100f), ForceMode.Impulse);

            if (sC != null)
            {
                sC.PunchHitSound();
            }
        }
    }
}
