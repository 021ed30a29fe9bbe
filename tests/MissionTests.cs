/*
 * Drives the GamePlay scene with trigger, wait and set commands through mission starts, races,
 * finishes, the flying mission, gems and objectives. Every test begins in a freshly loaded
 * GamePlay scene on a new save, so cash starts at 0 and the level manager in its Default state. A
 * mission has not started 2 seconds after the player enters its checkpoint but has by 3.5, so
 * tests wait 3.5 seconds. Some tests disable a mission collider by hand so they can see the finish
 * enable it again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Mission checkpoints, races, finishes, the flying mission, gems and objectives, one test a job.</summary>
public class MissionTests : GameTest
{
    public MissionTests()
    {
        Load("GamePlay");
    }

    /// <summary>
    /// Shortcut to the level manager singleton whose state and level number the tests read.
    /// </summary>
    static LevelManager Level { get { return LevelManager._levelManager; } }

    [Fact]
    public void StandingInAMissionCheckpointStartsItsTimedFight()
    {
        // A leftover kill count, so the test can see the kill label reset to 0 when the fight
        // starts.
        GameControl.manager.civilainKillCounter = 4;
        Run("send Mission0 OnTriggerEnter Player", "wait 2");
        Assert.Equal(0, Level.selectedLevelNo);
        Assert.False(Active("Mission0Marker"));
        // Two seconds in, the hold slider is partly filled but the level is still Default.
        Assert.InRange(Get<Image>("SliderImg").fillAmount, 0.6f, 0.75f);
        Assert.Equal(LevelManager.LevelState.Default, Level.levelState);
        Run("wait 1.5");
        Assert.Equal(LevelManager.LevelState.Start, Level.levelState);
        Assert.Equal("0", TextOf("KillsTxt"));
        // The fight uses the Police object already in the scene rather than spawning a clone.
        Assert.Null(Obj("Police(Clone)"));
        Assert.True(Active("Police"));
        Assert.True(Active("RampageKillImg") && Active("Time_UI"));
        Run("wait 2");
        Assert.InRange(int.Parse(TextOf("TimeTxt")), 1, 2);
    }

    [Fact]
    public void ACheckpointWithThreeOtherStartsHidesThem()
    {
        // Clearing other4 leaves three other starts. Entering then hides Mission1, FlyingMission,
        // Gem1 and the minimap icon, while Objective1 stays active.
        Run("set Mission0 checkPoint other4 None", "send Mission0 OnTriggerEnter Player");
        Assert.False(Get<bl_MiniMapItem>("Mission0").hasIcon);
        Assert.False(Active("Mission1") || Active("FlyingMission") || Active("Gem1"));
        Assert.True(Active("Objective1"));
    }

    [Fact]
    public void LeavingResetsTheSliderAndUnassigningEndsTheMission()
    {
        // Turned on first so the exit can be seen to hide it.
        Obj("ObjectivePanel").SetActive(true);
        // Leaving after 1 second, before the start, hides the panel and slider and empties the
        // fill.
        Run("send Mission0 OnTriggerEnter Player", "wait 1", "send Mission0 OnTriggerExit Player");
        Assert.False(Active("ObjectivePanel") || Active("SliderImg"));
        Assert.Equal(0f, Get<Image>("SliderImg").fillAmount);
        // Once the mission has started, UnAssignMission puts the level back to Default and hides
        // the fight UI.
        Run("send Mission0 OnTriggerEnter Player", "wait 3.5", "send Mission0 UnAssignMission");
        Assert.Equal(LevelManager.LevelState.Default, Level.levelState);
        Assert.False(Active("RampageKillImg") || Active("Time_UI"));
    }

    [Fact]
    public void TheCarMissionEndsAtItsFinish()
    {
        Run("send Mission1 OnTriggerEnter Player", "wait 3.5");
        // Disabled by hand so the finish can be seen to enable it again.
        Obj("Mission1").GetComponent<BoxCollider>().enabled = false;
        Assert.True(Active("Time_UI") && !Active("RampageKillImg"));
        Assert.False(Active("Mission0") || Active("FlyingMission") || Active("Gem1") || Active("Objective1"));
        Get<AudioSource>("SoundController").Play();
        Printed();
        // Reaching the finish freezes the car, pays 1000 from zero, stops the music, plays the
        // completion sound and shows one interstitial.
        Run("set LevelManager LevelManager playerState CarDrive", "send CarFinish OnTriggerEnter CarBody");
        Assert.True(Get<Rigidbody>("Car").isKinematic);
        Assert.True(Obj("Mission1").GetComponent<BoxCollider>().enabled);
        Assert.True(Active("Mission1Marker") && Active("Mission1Particle") && Active("LevelCompleteObj"));
        Assert.False(Active("LevelPoints") || Active("CarFinish"));
        Assert.Equal(LevelManager.LevelState.Complete, Level.levelState);
        Assert.Equal(1000, Constants.GetTotalCash());
        Assert.False(Get<AudioSource>("SoundController").isPlaying);
        Assert.Contains("(sound: LevelCompleteSound)", Printed());
        Assert.Equal(1, AdsManager.Instance.interstitialsShown);
    }

    [Fact]
    public void ThePlayersCarRunsTheRaceCheckpointsToTheFinish()
    {
        Assert.True(Active("Checkpoint1") && !Active("Checkpoint2") && !Active("Checkpoint3"));
        // Each checkpoint the car passes hides itself, shows the next and pays 5 to 9, so three
        // checkpoints pay 15 to 27 before the finish appears.
        Run("send Checkpoint1 OnTriggerEnter Car");
        Assert.True(Active("Checkpoint2") && !Active("Checkpoint1") && !Active("RaceFinish"));
        Assert.InRange(Constants.GetTotalCash(), 5, 9);
        Assert.Contains("(sound: PickUpSound)", Printed());
        Run("send Checkpoint2 OnTriggerEnter Car", "send Checkpoint3 OnTriggerEnter Car");
        Assert.True(Active("RaceFinish"));
        Assert.InRange(Constants.GetTotalCash(), 15, 27);
        Run("send RaceFinish OnTriggerEnter Car");
        Assert.Equal(LevelManager.LevelState.Complete, Level.levelState);
        Assert.True(Active("LevelCompleteObj"));
        Assert.Contains("(sound: LevelCompleteSound)", Printed());
    }

    [Fact]
    public void AnotherVehicleOnlyRemovesTheCheckpointIcon()
    {
        // A bike at a checkpoint only drops the minimap icon: no advance and no cash.
        Run("send Checkpoint1 OnTriggerEnter Bike");
        Assert.False(Get<bl_MiniMapItem>("Checkpoint1").hasIcon);
        Assert.True(Active("Checkpoint1") && !Active("Checkpoint2"));
        Assert.Equal(0, Constants.GetTotalCash());
    }

    [Fact]
    public void OnLevelTwoThePlayerRunsTheRaceOnFoot()
    {
        Run("send Mission2 OnTriggerEnter Player", "wait 3.5");
        Assert.Equal(LevelManager.LevelState.Start, Level.levelState);
        Printed();
        // The two foot checkpoints together pay exactly 10. The sound count is the number of split
        // pieces minus one.
        Run("send FootCheckpoint1 OnTriggerEnter Player", "send FootCheckpoint2 OnTriggerEnter Player");
        Assert.Equal(10, Constants.GetTotalCash());
        Assert.Equal(2, Printed().Split("(sound: PickUpSound)").Length - 1);
        Assert.False(Active("FootCheckpoint2"));
        Run("send FootFinish OnTriggerEnter Player");
        Assert.Equal(LevelManager.LevelState.Complete, Level.levelState);
    }

    [Fact]
    public void TheFlyingMissionTellsWhatToDoFirst()
    {
        // In a car the start shows the LeftCar hint for under 3 seconds, and on a bike it shows
        // LeftBike.
        Run("set LevelManager LevelManager playerState CarDrive", "send FlyingMission OnTriggerEnter Car");
        Assert.True(Active("LeftCar"));
        Run("wait 3");
        Assert.False(Active("LeftCar"));
        Run("set LevelManager LevelManager playerState BikeDrive", "send FlyingMission OnTriggerEnter Bike");
        Assert.True(Active("LeftBike"));
        // On foot while another mission is in Start state, the start shows only
        // CompleteSelectedMission and does not open the flying finish.
        Run("set LevelManager LevelManager playerState Walk", "set LevelManager LevelManager levelState Start", "send FlyingMission OnTriggerEnter Player");
        Assert.True(Active("CompleteSelectedMission"));
        Assert.False(Active("FlyFinish"));
        Run("wait 3");
        Assert.False(Active("CompleteSelectedMission") || Active("LeftBike"));
    }

    [Fact]
    public void TheFlyingMissionEndsAtItsFinish()
    {
        Run("send FlyingMission OnTriggerEnter Player");
        Obj("FlyingMission").GetComponent<BoxCollider>().enabled = false;
        Assert.Equal(LevelManager.LevelState.FlyingMission, Level.levelState);
        Assert.True(Active("FlyFinish"));
        Printed();
        // Entered twice, the finish still pays once: 1000 after the 2 second delay that completes
        // the level.
        Run("send FlyFinish OnTriggerEnter Player", "send FlyFinish OnTriggerEnter Player");
        Assert.True(Active("FlyFinishParticle"));
        Assert.Contains("(sound: PickUpSound)", Printed());
        Run("wait 2");
        Assert.Equal(LevelManager.LevelState.Complete, Level.levelState);
        Assert.Equal(1000, Constants.GetTotalCash());
        Assert.True(Obj("FlyingMission").GetComponent<BoxCollider>().enabled);
        Assert.True(Active("FlyingMissionMarker") && Active("LevelCompleteObj"));
        Assert.False(Active("FlyFinish"));
    }

    [Fact]
    public void GemsLeadToTheFinalOneThatCompletesTheMission()
    {
        // The first gem pays 5 to 19 and shows the next gem, but stays visible until 2 seconds
        // have passed.
        Run("send Gem1 OnTriggerEnter Player");
        Assert.True(Active("Gem2"));
        Assert.InRange(Constants.GetTotalCash(), 5, 19);
        Run("wait 2");
        Assert.False(Active("Gem1"));
        int cash = Constants.GetTotalCash();
        Run("send Gem2 OnTriggerEnter Player", "send Gem3 OnTriggerEnter Player");
        Assert.True(Get<ParticleSystem>("Gem3Particle").isPlaying);
        Assert.Contains("(sound: LevelCompleteSound)", Printed());
        Assert.Equal(LevelManager.LevelState.Complete, Level.levelState);
        Assert.InRange(Constants.GetTotalCash() - cash, 10, 24);
        // Touching the last gem again leaves the gain within the same range.
        Run("send Gem3 OnTriggerEnter Player");
        Assert.InRange(Constants.GetTotalCash() - cash, 10, 24);
    }

    [Fact]
    public void ObjectivesLeadFromOneToTheNext()
    {
        // Reaching an objective hides it and its arrow and shows the next with the panel text.
        // Objective2 then stays active but loses its collider and minimap icon.
        Run("send Objective1 OnTriggerEnter Player");
        Assert.True(Active("Objective2") && Active("ObjectivePanel"));
        Assert.Equal("Go to the next point", TextOf("ObjectiveTxt"));
        Assert.False(Active("ObjectiveArrow") || Active("Objective1"));
        Run("send Objective2 OnTriggerEnter Player");
        Assert.False(Get<BoxCollider>("Objective2").enabled);
        Assert.False(Get<bl_MiniMapItem>("Objective2").hasIcon);
        Assert.True(Active("Objective2"));
    }
}
