/*
 * Tracks health for a walking character hit by punches, kicks and vehicles. OnCollisionEnter and
 * OnCollisionExit pause and later resume the NavMeshAgent around melee hits, moving the Animator
 * integer "Civilian" through 1, 3 and back to 0. Vehicle contacts and outside callers such as
 * FightDamageManager go through Damage instead. Damage lowers health and flashes the blood object;
 * at zero it marks the character dead, adds to the shared kill counter once and passes the death
 * to AICharacterControl. When this object is GameControl.manager.police, it gets a shorter pause
 * and its own death handling.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;

public class CivilianDamage : MonoBehaviour
{
    public float civilianHealth = 100f;
    public bool isDied;
    Animator anim;
    NavMeshAgent agent;
    SoundController sC;
    public GameObject blood;
    /// <summary>
    /// Set on the first death so later Damage calls on a dead character do not count the kill
    /// again.
    /// </summary>
    bool isKillCount;
    void Start()
    {
        sC = FindObjectOfType<SoundController>();
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Punch")
        {
            if (anim != null)
            {
                anim.SetInteger("Civilian", 1);
            }
            if (agent)
            {
                agent.isStopped = true;
                agent.speed = 0;
            }
        }

        if (col.gameObject.tag == "Kick")
        {
            if (anim != null)
            {
                anim.SetInteger("Civilian", 1);
            }
            if (agent)
            {
                agent.isStopped = true;
                agent.speed = 0;
            }
        }

        if (col.gameObject.tag.Equals("Driving") || col.gameObject.tag.Equals("Biker"))
        {
            if (col.gameObject.GetComponent<Rigidbody>())
            {
                print("Hiting by Vehicle");
                Damage(100f);
                // Points from the vehicle to this character, so its size grows with the distance
                // between their pivots; a vehicle 2 units behind gives an impulse of 20 after the
                // factor of 10.
                Vector3 knockback = transform.position - (col.gameObject.transform.position);
                if (gameObject.GetComponent<Rigidbody>())
                {
                    gameObject.GetComponent<Rigidbody>().AddForce(knockback * 10.0f, ForceMode.Impulse);
                }
            }
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "Punch" || col.gameObject.tag == "Kick")
        {
            // The police resume after 0.5 seconds; everyone else plays state 3 first and waits 3
            // seconds.
            if (gameObject == GameControl.manager.police)
            {
                Invoke("agentResume", 0.5f);
            }
            else
            {
                if (anim != null)
                {
                    anim.SetInteger("Civilian", 3);
                }
                Invoke("agentResume", 3f);
            }
        }
        else if (col.gameObject.tag == "Driving" || col.gameObject.tag == "Biker")
        {
            // Vehicle contact calls Damage on exit as well as on enter.
            Damage(100f);
            print("Hitted By Vehicle");
        }
    }

    void agentResume()
    {
        if (agent != null)
        {
            agent.isStopped = false;
            // Speed is set to 1 rather than restored from a stored value.
            agent.speed = 1f;
        }
        if (anim != null)
        {
            anim.SetInteger("Civilian", 0);
        }
    }

    public void Damage(float dmg)
    {
        if (!isDied)
        {
            civilianHealth -= dmg;
            anim.SetTrigger("Hit");
            blood.SetActive(true);
            Invoke("blood_off", .7f);
        }
        // This check sits outside the !isDied guard, so every later call on a dead character
        // reaches it again, and isKillCount keeps the counter from rising twice. Example: health
        // 100 hit for 30 leaves 70; a further 80 gives -10, clamped to 0.
        if (civilianHealth <= 0)
        {
            civilianHealth = 0;
            isDied = true;
            if (!isKillCount)
            {
                GameControl.manager.civilainKillCounter++;
                GameUI.Instance.killsTxt.text = GameControl.manager.civilainKillCounter.ToString();
                isKillCount = true;
            }
            
            if (gameObject == GameControl.manager.police)
            {
                anim.SetInteger("Police", 3);
                GameControl.manager.police.GetComponent<PoliceShoot>().enabled = false;
                gameObject.GetComponent<ThirdPersonCharacter>().enabled = false;
                if (sC != null)
                {
                    sC.DeathSound();
                }
            }
            CivilianDied();
        }
    }

    void blood_off()
    {
        blood.SetActive(false);
        // Clears any other pending blood_off calls left by hits that came within 0.7 seconds of
        // each other.
        CancelInvoke("blood_off");
    }
    void CivilianDied()
    {
        if (gameObject.GetComponent<AICharacterControl>() != null)
        {
            gameObject.GetComponent<AICharacterControl>().CivilianDeath();
        }
    }

}
