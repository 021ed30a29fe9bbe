/*
 * Holds the player's health and death state behind a singleton that is found on first use, and
 * switches the hand, foot and sword hit colliders through paired public methods. Damage subtracts
 * health, refreshes the level manager's display, and may play a hit animation. At zero health
 * during Main, RampageStart or Start, it kills the player, marks the level Failed and removes
 * spawned police. Update shows or hides the guidance arrow from the level manager's state.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class PlayerDamage : MonoBehaviour
{
    protected static PlayerDamage _instance = null;

    public bool isDied;

    public Animator anim;
    public GameObject arrow;
    public GameObject SwordObj;
    ThirdPersonUserControl tpcu;

    public BoxCollider rightHandCollider;
    public BoxCollider leftHandCollider;
    public BoxCollider swordCollider;
   
    public SphereCollider rightFootCollider;
    public SphereCollider leftFootCollider;

    public float playerHealth = 100;
    bool once;

    /// <summary>
    /// Searches the scene for a PlayerDamage on first access and caches it. If none exists, the
    /// search repeats on each access and returns null.
    /// </summary>
    public static PlayerDamage Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PlayerDamage)) as PlayerDamage;
            }
            return _instance;
        }
    }

    void Start()
    {
        GameUI.Instance.healthTxt.text = playerHealth.ToString();

        // The colliders start disabled, so hits register only after an enable method switches one
        // on.
        DisableCollider();

        anim = GetComponent<Animator>();
        tpcu = FindObjectOfType<ThirdPersonUserControl>();
        arrow.SetActive(false);
    }

    public void RightHandPunchEnable()
    {
        rightHandCollider.enabled = true;
    }

    public void RightHandPunchDisable()
    {
        rightHandCollider.enabled = false;
    }

    public void LeftHandPunchEnable()
    {
        leftHandCollider.enabled = true;
    }

    public void LeftHandPunchDisable()
    {
        leftHandCollider.enabled = false;
    }

    public void RightFootKickEnable()
    {
        rightFootCollider.enabled = true;
    }

    public void RightFootKickDisable()
    {
        rightFootCollider.enabled = false;
    }

    public void LeftFootKickEnable()
    {
        leftFootCollider.enabled = true;
    }

    public void LeftFootKickDisable()
    {
        leftFootCollider.enabled = false;
    }

    public void SwordEnable()
    {
        swordCollider.enabled = true;
    }

    public void SwordDisable()
    {
        swordCollider.enabled = false;
    }

    public void DisableCollider()
    {
        leftFootCollider.enabled = false;
        rightFootCollider.enabled = false;
        leftHandCollider.enabled = false;
        rightHandCollider.enabled = false;
        swordCollider.enabled = false;
    }

    void Update()
    {
        // The arrow shows during Start while the player walks and hides once the level reaches
        // Main. In every other state it keeps its current visibility.
        if (LevelManager._levelManager.levelState == LevelManager.LevelState.Start && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk)
        {
            arrow.SetActive(true);
        }
        else if (LevelManager._levelManager.levelState == LevelManager.LevelState.Main && arrow.activeSelf)
        {
            arrow.SetActive(false);
        }
    }

    public void Damage(float dmg)
    {
        if(!isDied)
        {
            playerHealth -= dmg;

            if (LevelManager._levelManager)
            {
                LevelManager._levelManager.UpdatePlayerHealth();
            }

            // The Hit trigger fires only when OnGround is true and tpcu.h and tpcu.v are both
            // exactly zero.
            if (anim.GetBool("OnGround") && tpcu.h == 0 && tpcu.v == 0)
            {
                anim.SetTrigger("Hit");
            }
        }

        // This check still runs after death, but the Failed state stops it from repeating. For
        // example, 10 health hit by 25 drops to -15 and is then clamped to 0.
        if(playerHealth <= 0)
        {
            if (LevelManager._levelManager.levelState == LevelManager.LevelState.Main || LevelManager._levelManager.levelState == LevelManager.LevelState.RampageStart
                || LevelManager._levelManager.levelState == LevelManager.LevelState.Start)
            {
                playerHealth = 0;
                isDied = true;
                PlayerDied();
                LevelManager._levelManager.levelState = LevelManager.LevelState.Failed;
                print("Health = 0");
            }
        }
    }

    void PlayerDied()
    {
        anim.SetInteger("Player", 2);
        GameUI.Instance.playerKilledObj.SetActive(true);

        if(GameControl.manager.police != null)
        {
            GameObject[] police = GameObject.FindGameObjectsWithTag("Human");

            if (police != null)
            {
                foreach (GameObject pol in police)
                {
                    // Matches Unity's default name for instantiated copies of a prefab named
                    // Police.
                    if(pol.gameObject.name == "Police(Clone)")
                    {
                        Destroy(pol, 0);
                    }
                }
                
            }
        }

    }
}
