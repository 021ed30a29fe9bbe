/*
 * Sends a police unit after the object named pTarget and shoots at it while the level manager's
 * isDead is false. Within 15 units of a target, and while CivilianDamage health is positive, the
 * unit stops, faces the target and fires at most once per second. Otherwise it chases over the
 * NavMesh, at its set speed within 100 units and at speed 100 beyond that.
 */
using UnityEngine;
using UltraReal.WeaponSystem;
using UnityEngine.AI;

public class PoliceShoot : MonoBehaviour
{
    public GameObject target;
    UltraRealLauncherBase launcher;
    public float dist, speed = 5;
    NavMeshAgent agent;
    Animator anim;
    CivilianDamage cD;
    SoundController sC;

    /// <summary>
    /// The timer keeps counting down while out of range, so a unit that has just arrived can fire
    /// at once. It resets to 1 after each shot.
    /// </summary>
    float timer = 1;

    void Start()
    {
        cD = FindObjectOfType<CivilianDamage>();
        target = GameObject.Find("pTarget");
        launcher = GetComponentInChildren<UltraRealLauncherBase>();
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        sC = FindObjectOfType<SoundController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!target)
            return;

        timer -= Time.deltaTime;

        if (target)
            dist = Vector3.Distance(target.transform.position, transform.position);

        if (target && !LevelManager._levelManager.isDead)
        {
            if (dist <= 100)
            {
                if (dist <= 15 && cD.civilianHealth > 0)
                {
                    anim.SetInteger("Police", 2);
                    agent.Stop();
                    transform.LookAt(target.transform);
                    if (launcher != null && timer <= 0)
                    {
                        launcher.Fire();
                        if(sC)
                        {
                            sC.BulletHitSound();
                        }
                        timer = 1f;

                    }
                        
                }
                else
                {
                    agent.Resume();
                    anim.SetInteger("Police", 1);
                    agent.speed = speed;
                    agent.SetDestination(target.transform.position);
                }
            }
            else if (agent != null)
            {
                agent.Resume();
                anim.SetInteger("Police", 1);
                // Beyond 100 units the speed is forced to 100. The configured speed returns on the
                // first frame the target is back within range.
                agent.speed = 100;
                agent.SetDestination(target.transform.position);
            }
            else
                return;
        }
    }
}
