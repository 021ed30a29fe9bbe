/*
 * Drives a melee enemy that chases the player on a NavMesh and punches. A sphere trigger sets it
 * alert when the Player enters, after which Update re-paths toward the player and punches once
 * within 1 unit. Animation events toggle the hand colliders. Damage, which vehicle collisions also
 * apply, lowers health; at zero or below, EnemyDead counts the kill once and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyController : MonoBehaviour {

  public bool notCount;

  public float dist;

  public float speed = 0.75f;
  Vector3 PlayerPos = Vector3.zero;
  UnityEngine.AI.NavMeshAgent agent;
  public Transform Target;
  [HideInInspector]
  public Animator animator;
  public bool gameover;

  public float enemy_health = 100.0f;

  public BoxCollider leftHandCol;
  public BoxCollider rightHandCol;
  SoundController sC;

  private int levelMode;

  public bool isAlert;
  public Image HealthBar;
  public GameObject blood;
  [HideInInspector]
  public int myIndex;
  EnemyObjectPoll enemyObjectpPool;
  public bool isDead;
  bool killcount;

  void Start() {
    Target = GameObject.FindGameObjectWithTag("Player").transform;
    // The bar fills as health over 100, so 100 health gives a full bar and 50 gives half.
    HealthBar.fillAmount = enemy_health / 100;
    agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
    animator = GetComponent<Animator>();
    sC = FindObjectOfType<SoundController>();
    gameover = false;

    levelMode = UIController.SelectedMissionMode;

    // Any speed set in the inspector is replaced here with 1.5, and the agent uses that value.
    speed = 1.5f;
    agent.speed = speed;

    // An enemy that starts alert gets an 8-unit detection radius instead of 16.
    if (isAlert) {
      GetComponent<SphereCollider>().radius = 8;
    }
    else {
      GetComponent<SphereCollider>().radius = 16;
    }
  }

  //THIS WILL CALL BY ITS PUNCH ANIMATION EVENT
  public void RightHandPunchEnable() {
    rightHandCol.enabled = true;
  }
  public void RightHandPunchDisable() {
    rightHandCol.enabled = false;
  }

  public void LeftHandPunchEnable() {
    leftHandCol.enabled = true;
  }
  public void LeftHandPunchDisable() {
    leftHandCol.enabled = false;
  }

  Vector3 restPostion = new Vector3(0, 0, 0);

  private void OnTriggerEnter(Collider other) {
    if (other.gameObject.tag.Equals("Player")) {
      isAlert = true;
      Set_Destination();
    }
  }

  void OnCollisionEnter(Collision other) {
    if (other.gameObject.tag.Equals("Driving") || other.gameObject.tag.Equals("Biker")) {
      if (other.gameObject.GetComponent<Rigidbody>()) {
        // A hit of 100 takes a full-health enemy to 0, which triggers EnemyDead.
        Damage(100);
        // The push points from the vehicle to the enemy, so a wider gap gives a stronger impulse.
        Vector3 trans = transform.position - other.gameObject.transform.position;
        if (gameObject.GetComponent<Rigidbody>()) {
          gameObject.GetComponent<Rigidbody>().AddForce(trans * 10, ForceMode.Impulse);
        }
      }
    }
  }
  void Update() {
    HealthBar.fillAmount = enemy_health / 100;
    if (!isDead) {
      if (isAlert) {
        // PlayerPos holds the last target set, so the path is rebuilt only after the player moves.
        if (PlayerPos != Target.position) {
          Set_Destination();
        }
        // While within 1 unit, the agent stops and the Hook trigger is set again every frame.
        if (agent.remainingDistance <= 1f) {
          StopAll();
          animator.SetTrigger("Hook");
          transform.LookAt(Target);
        }
        else {
          agent.Resume();

          animator.SetInteger("Enemy", 1);
        }
      }
      else {
        animator.SetInteger("Enemy", 5);
      }
    }
  }

  void ResetEnemiesValue() {
    enemy_health = 100;
  }

  public void Set_Destination() {
    animator.SetInteger("Enemy", 1);

    PlayerPos = Target.position;
    agent.SetDestination(Target.position);
  }
  void StopAll() {
    agent.Stop();
    animator.SetInteger("Enemy", 0);
  }

  public void Damage(float dmg) {
    enemy_health -= dmg;
    blood.SetActive(true);
    Invoke("blood_off", .7f);
    if (enemy_health <= 0) {
      EnemyDead();
    }
    else {
      animator.SetTrigger("GangsterHit");
    }
  }

  void EnemyDead() {
    HealthBar.transform.parent.gameObject.SetActive(false);
    isDead = true;
    agent.Stop();
    animator.SetInteger("Enemy", 4);
    // Damage can still reach a dead enemy and call this again, so the flag keeps the kill from
    // being counted twice.
    if (!killcount) {
      GameControl.manager.civilainKillCounter++;
      GameUI.Instance.killsTxt.text = GameControl.manager.civilainKillCounter.ToString();
      killcount = true;
      print("GameControl.manager.civilainKillCounter==" + GameControl.manager.civilainKillCounter);
    }
    if (sC != null) {
      sC.DeathSound();
    }

    Destroy(this.gameObject, 2f);
  }

  void blood_off() {
    blood.SetActive(false);
    // One hit's call cancels any pending calls from earlier hits.
    CancelInvoke("blood_off");
  }
}
