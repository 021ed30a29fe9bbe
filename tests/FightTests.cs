/*
 * Drives the GamePlay scene through scripted commands and engine messages, then checks the player,
 * civilians, police, enemies, bikers and interface against the state that results. Run takes
 * strings such as axis, button, set, send and wait. The assertions read the outcome back through
 * lookups by object name (Get, Obj, Active, TextOf) and through the printed output, where sounds
 * appear as "(sound: Name)". Waits add up within a test, so each check depends on the time spent
 * by all earlier Run calls in that test.
 */
using UltraReal.WeaponSystem;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

/// <summary>Player, fights, civilians, police, enemies and bikers, one test a job.</summary>
public class FightTests : GameTest
{
    /// <summary>
    /// xUnit makes a new instance for each fact, so every test begins from a fresh load of the
    /// GamePlay scene and no state carries over between tests.
    /// </summary>
    public FightTests()
    {
        Load("GamePlay");
    }

    /// <summary>
    /// Looked up again on every read rather than cached, so each assertion sees the current Player
    /// object.
    /// </summary>
    static Animator PlayerAnim { get { return Get<Animator>("Player"); } }
    static Vector3 PlayerAt { get { return Obj("Player").transform.position; } }

    [Fact]
    public void AxesMoveThePlayerAlongTheCameraOrTheJoystick()
    {
        // One second of full Vertical input should move the player about one unit along +z with no
        // drift in x or y, roughly 1 unit per second.
        Run("axis Vertical 1", "wait 1", "axis Vertical 0");
        Assert.InRange(PlayerAt.z, 0.9f, 1.1f);
        Assert.Equal(0f, PlayerAt.x, 3);
        Assert.Equal(0f, PlayerAt.y, 3);
        // In touch mode the joystick axis adds sideways movement, so one second of both inputs
        // gives about one unit on each of x and z.
        Run("set GameControl GameControl controlMode touch", "axis Vertical 1", "axis HorizontalJoystick 1", "wait 1", "axis Vertical 0", "axis HorizontalJoystick 0");
        Assert.InRange(PlayerAt.x, 0.9f, 1.1f);
        Assert.InRange(PlayerAt.z, 0.9f, 1.1f);
    }

    [Fact]
    public void AJumpPressReachesTheCharacterOnce()
    {
        // A 0.02 s press is enough to lift the player off the ground, and one second later
        // OnGround is true again.
        Run("button Jump down", "wait 0.02", "button Jump up");
        Assert.False(PlayerAnim.GetBool("OnGround"));
        Run("wait 1");
        Assert.True(PlayerAnim.GetBool("OnGround"));
        // In touch mode GameControl.jump is false again after one 0.02 s step while the player is
        // airborne, which is how the test sees the press used once.
        Run("set GameControl GameControl controlMode touch", "send GameControl Jump", "wait 0.02");
        Assert.False(GameControl.jump);
        Assert.False(PlayerAnim.GetBool("OnGround"));
    }

    [Fact]
    public void FlightMovesForwardUntilAHurdle()
    {
        ThirdPersonUserControl user = Get<ThirdPersonUserControl>("Player");
        // With Vertical at -1 in Fly state the player still travels +z: one second covers 13 to 15
        // units, in line with the flyingForwardSpeed of 15 read later.
        Run("set LevelManager LevelManager playerState Fly", "axis Vertical -1", "wait 1");
        Assert.InRange(PlayerAt.z, 13f, 15f);
        // While inside the Hurdle trigger, z must not grow over the next second.
        Run("send Hurdle OnTriggerEnter Player");
        float stoppedAt = PlayerAt.z;
        Run("wait 1");
        Assert.True(PlayerAt.z <= stoppedAt);
        Run("send Hurdle OnTriggerExit Player", "axis Vertical 0");
        Assert.Equal(15f, user.flyingForwardSpeed);
        // After leaving the hurdle, shouldMove stays false for about two seconds: still false at
        // 1.9 s, true by 2.1 s.
        Run("wait 1.9");
        Assert.False(user.shouldMove);
        Run("wait 0.2");
        Assert.True(user.shouldMove);
    }

    [Fact]
    public void MeleeButtonsAndAnimationEventsDriveTheHitboxes()
    {
        // Pressing and releasing all three melee buttons leaves each combo flag set.
        Run("button Punch down", "button Kick down", "button Sword down", "button Punch up", "button Kick up", "button Sword up");
        Assert.True(PlayerAnim.GetBool("PunchCombo") && PlayerAnim.GetBool("KickComobo") && PlayerAnim.GetBool("SwordCombo"));
        // These sends play the part of animation events: a kick enable turns on the RightFoot
        // collider and sets the Player integer to 5, and a punch enable sets it to 1.
        Run("send Player RightFootKickEnable", "send Player PlayerKickEnable");
        Assert.True(Get<Collider>("RightFoot").enabled);
        Assert.Equal(5, PlayerAnim.GetInteger("Player"));
        Run("send Player RightFootKickDisable", "send Player PlayerKickDisable", "send Player PlayerPunchEnable");
        Assert.False(Get<Collider>("RightFoot").enabled);
        Assert.Equal(1, PlayerAnim.GetInteger("Player"));
        // One right-hand hit takes the civilian to 75 and the enemy to 50, and plays
        // PunchHitSound.
        Run("send Player RightHandPunchEnable", "send RightHand OnCollisionEnter Civilian", "send RightHand OnCollisionEnter Enemy");
        Assert.Equal(75f, Get<CivilianDamage>("Civilian").civilianHealth);
        Assert.Equal(50f, Get<EnemyController>("Enemy").enemy_health);
        Assert.Contains("(sound: PunchHitSound)", Printed());
        // A single hit is enough to mark the police officer dead.
        Run("send RightHand OnCollisionEnter Police");
        Assert.True(Get<CivilianDamage>("Police").isDied);
    }

    [Fact]
    public void SpecialAttacksLockTheirButtonsForTheirTimes()
    {
        // The arrays are paired by index: sending methods[i] to the Player must set the animator
        // bool triggers[i].
        string[] triggers = { "Ice", "Throw", "Fire", "SnowRain", "FireBlow", "SnowBomb", "Inferno" };
        string[] methods = { "iceFunction", "throwFunction", "fireFunction", "snowRainFunction", "fireBlowFunction", "snowBombFunction", "InfernoRocket" };
        for (int i = 0; i < methods.Length; i++)
        {
            Run("send Player " + methods[i]);
            Assert.True(PlayerAnim.GetBool(triggers[i]), triggers[i]);
        }
        // These messages make the six objects checked on the next line active.
        Run("send Player iceFunctionFalse", "send Player throwFunctionTrue", "send Player throwFunctionFalse", "send Player fireFunctionTrue",
            "send Player snowRainFunctionFalse", "send Player fireBlowFunctionTrue", "send Player snowBombFunctionTrue");
        Assert.True(Active("IceBtn") && Active("TelePort") && Active("FireBtn1") && Active("FireBtn") && Active("FireBlow") && Active("SnowBomb"));
        // Lock windows measured from here: SnowBomb until between 1.6 and 1.9 s, Ice until between
        // 1.9 and 4.1 s, Throw and FireBlow until between 4.1 and 4.6 s, Fire and Snow until
        // between 4.6 and 5.1 s.
        Run("wait 1.6");
        Assert.False(Get<Button>("SnowBombBtnVisible").interactable);
        Run("wait 0.3");
        Assert.True(Get<Button>("SnowBombBtnVisible").interactable);
        Assert.False(Get<Button>("IceBtnVisible").interactable);
        Run("wait 2.2");
        Assert.True(Get<Button>("IceBtnVisible").interactable);
        Assert.False(Get<Button>("ThrowBtnVisible").interactable || Get<Button>("FireblowBtnVisible").interactable);
        Run("wait 0.5");
        Assert.True(Get<Button>("ThrowBtnVisible").interactable && Get<Button>("FireblowBtnVisible").interactable);
        Assert.True(Active("TelePort") && Active("FireBlow"));
        Assert.False(Get<Button>("FireBtnVisible").interactable || Get<Button>("SnowBtnVisible").interactable);
        Run("wait 0.5");
        Assert.True(Get<Button>("FireBtnVisible").interactable && Get<Button>("SnowBtnVisible").interactable);
        // Once every window has passed, all six objects are inactive again.
        Assert.False(Active("IceBtn") || Active("TelePort") || Active("FireBtn1") || Active("FireBtn") || Active("FireBlow") || Active("SnowBomb"));
        // InfernoSP spawns a copy of InfRocketbtn, found by its (Clone) name, at the
        // InfernoRocketSpawn position.
        Run("send Player InfernoSP");
        Assert.Equal(Obj("InfernoRocketSpawn").transform.position, Obj("InfRocketbtn(Clone)").transform.position);
        Assert.True(Active("InfRocketbtn(Clone)"));
    }

    [Fact]
    public void CiviliansRecoverFromAPunchAndDieOfFour()
    {
        CivilianDamage civilian = Get<CivilianDamage>("Civilian");
        NavMeshAgent agent = civilian.GetComponent<NavMeshAgent>();
        Animator anim = civilian.GetComponent<Animator>();
        // A punch stops the civilian's agent and sets the Civilian integer to 1. Ending the
        // contact sets 3, and three seconds later it returns to 0 with the agent moving again at
        // speed 1.
        Run("send Player RightHandPunchEnable", "send Civilian OnCollisionEnter RightHand");
        Assert.True(agent.isStopped);
        Assert.Equal(1, anim.GetInteger("Civilian"));
        Run("send Civilian OnCollisionExit RightHand");
        Assert.Equal(3, anim.GetInteger("Civilian"));
        Run("wait 3");
        Assert.Equal(0, anim.GetInteger("Civilian"));
        Assert.False(agent.isStopped);
        Assert.Equal(1f, agent.speed);
        // After four more contacts health reads 0 and the integer is 2; the kill text is read only
        // after one further contact.
        for (int i = 0; i < 4; i++)
        {
            Run("send Civilian OnCollisionEnter RightHand");
        }
        Assert.Equal(0f, civilian.civilianHealth);
        Assert.Equal(2, anim.GetInteger("Civilian"));
        Run("send Civilian OnCollisionEnter RightHand");
        Assert.Equal("1", TextOf("KillsTxt"));
        // Five seconds later the civilian is gone from the scene, so Obj returns null.
        Run("wait 5");
        Assert.Null(Obj("Civilian"));
    }

    [Fact]
    public void ACarContactEndingKillsACivilian()
    {
        // Only the end of a Car contact is sent, and that alone marks the civilian dead and raises
        // the manager's counter to 1.
        Run("send Civilian OnCollisionExit Car");
        Assert.True(Get<CivilianDamage>("Civilian").isDied);
        Assert.Equal(1, GameControl.manager.civilainKillCounter);
    }

    [Fact]
    public void PoliceChaseByDistanceAndFireOnceASecond()
    {
        GameObject police = Obj("Police");
        NavMeshAgent agent = police.GetComponent<NavMeshAgent>();
        UltraRealLauncherBase launcher = Get<UltraRealLauncherBase>("Launcher");
        // Speed is chosen by distance: at z 150 the agent runs at 100, and at z 50 it moves at 5
        // with the Police integer at 1.
        police.transform.position = new Vector3(0, 0, 150);
        Run("wait 0.02");
        Assert.Equal(100f, agent.speed);
        police.transform.position = new Vector3(0, 0, 50);
        Run("wait 0.02");
        Assert.Equal(5f, agent.speed);
        Assert.Equal(1, police.GetComponent<Animator>().GetInteger("Police"));
        // At z 10 the officer stops, turns to face -z and fires; 2.5 s yields 2 rounds, which fits
        // one shot a second.
        police.transform.position = new Vector3(0, 0, 10);
        // Called with its result unused, just before the shooting window whose sound the later
        // Printed check looks for.
        Printed();
        Run("wait 2.5");
        Assert.True(agent.isStopped);
        Assert.True(police.transform.forward.z < -0.9f);
        Assert.Equal(2, launcher.roundsFired);
        Assert.Contains("(sound: BulletHitSound)", Printed());
        // Once the player has taken 100 damage, no round is fired during the next two seconds.
        Run("send Player Damage 100", "wait 2");
        Assert.Equal(2, launcher.roundsFired);
    }

    [Fact]
    public void AKilledPoliceOfficerStopsShooting()
    {
        // One punch kills the officer: Police integer 3, PoliceShoot disabled and DeathSound
        // printed.
        Run("send Player RightHandPunchEnable", "send Police OnCollisionEnter RightHand");
        Assert.Equal(3, Get<Animator>("Police").GetInteger("Police"));
        Assert.False(Get<PoliceShoot>("Police").enabled);
        Assert.Contains("(sound: DeathSound)", Printed());
    }

    [Fact]
    public void EnemiesChasePunchAndDieOfTwoHits()
    {
        EnemyController enemy = Get<EnemyController>("Enemy");
        // Once alerted, the enemy reaches x between 8 and 9 within a second, and six seconds later
        // its Hook flag is set.
        Run("send Enemy OnTriggerEnter Player", "wait 1");
        Assert.True(enemy.isAlert);
        Assert.InRange(enemy.transform.position.x, 8f, 9f);
        Run("wait 6");
        Assert.True(enemy.GetComponent<Animator>().GetBool("Hook"));
        // Two left-hand hits kill the enemy and hide its health bar. A third contact is sent
        // before the kill text is read, and two seconds later the enemy is gone.
        Run("send Player LeftHandPunchEnable", "send Enemy OnCollisionEnter LeftHand", "send Enemy OnCollisionEnter LeftHand");
        Assert.False(Active("HealthBarCanvas"));
        Assert.Contains("(sound: DeathSound)", Printed());
        Run("send Enemy OnCollisionEnter LeftHand");
        Assert.Equal("1", TextOf("KillsTxt"));
        Run("wait 2");
        Assert.Null(Obj("Enemy"));
    }

    [Fact]
    public void ACarDrivingIntoAnEnemyKillsIt()
    {
        Run("send Enemy OnCollisionEnter Car");
        Assert.True(Get<EnemyController>("Enemy").isDead);
    }

    [Fact]
    public void PlayerHealthFallsAndTheMissionFailsAtZero()
    {
        // 30 damage shows 70 in HealthTxt. The further 70 below reaches zero, which shows
        // PlayerKilledObj, sets the Player integer to 2, fails the level and removes the Police
        // clone made here.
        Run("send Player Damage 30");
        Assert.Equal("70", TextOf("HealthTxt"));
        Run("send Mission0 OnTriggerEnter Player", "wait 3.5");
        Object.Instantiate(Obj("Police"), Vector3.zero, Quaternion.identity);
        Run("send Player Damage 70");
        Assert.True(Active("PlayerKilledObj"));
        Assert.Equal(2, PlayerAnim.GetInteger("Player"));
        Assert.Equal(LevelManager.LevelState.Failed, LevelManager._levelManager.levelState);
        Assert.True(LevelManager._levelManager.isDead);
        Assert.Null(Obj("Police(Clone)"));
    }

    [Fact]
    public void BikersAreKnockedOffOnceByAVehicleOrAPunch()
    {
        // A second bike is placed at (10, 0, -20) and its rider renamed so that messages can
        // address it apart from Rider. One 0.02 s step passes before the hit.
        GameObject otherBike = (GameObject)Object.Instantiate(Obj("Bike"), new Vector3(10, 0, -20), Quaternion.identity);
        otherBike.GetComponent<BikeComponents>().driver.name = "OtherRider";
        Run("wait 0.02", "send OtherRider OnTriggerEnter CarBody");
        // Knocking off the other rider clears only that bike's driver; the original bike keeps its
        // own.
        Assert.Null(otherBike.GetComponent<BikeComponents>().driver);
        Assert.NotNull(Get<BikeComponents>("Bike").driver);
        // A CarBody hit disables the bike's AIVehicle, makes the rider body non-kinematic with
        // velocity (50, 0, 0), turns its collider on, unparents the rider and clears the driver.
        Run("send Rider OnTriggerEnter CarBody");
        Assert.False(Get<AIVehicle>("Bike").enabled);
        Rigidbody body = Get<Rigidbody>("RiderBody");
        Assert.False(body.isKinematic);
        Assert.Equal(new Vector3(50, 0, 0), body.velocity);
        Assert.True(Get<Collider>("RiderBody").enabled);
        Assert.Null(Obj("Rider").transform.parent);
        Assert.Null(Get<BikeComponents>("Bike").driver);
        // A punch on the fallen rider brings the kill text to 2, and ten seconds later the rider
        // is removed.
        Run("send Player RightHandPunchEnable", "send Rider OnTriggerEnter RightHand");
        Assert.Equal("2", TextOf("KillsTxt"));
        Run("wait 10");
        Assert.Null(Obj("Rider"));
    }

    [Fact]
    public void PickupsHideAndBillboardsFaceTheTarget()
    {
        // Touching the pickup deactivates it.
        Run("send Pickup OnTriggerEnter Player");
        Assert.False(Active("Pickup"));
        // After the player moves and one step passes, the billboard's forward axis must point at
        // pTarget to within 0.001.
        Obj("Player").transform.position = new Vector3(10, 0, 10);
        Run("wait 0.02");
        Vector3 toTarget = (Obj("pTarget").transform.position - Obj("Billboard").transform.position).normalized;
        Assert.True(Vector3.Distance(toTarget, Obj("Billboard").transform.forward) < 0.001f);
    }
}
