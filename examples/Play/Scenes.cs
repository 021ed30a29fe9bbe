/*
 * Builds the two scenes in code and registers each builder under its scene name. Each builder
 * creates objects through Obj, which creates, tags, parents and then activates an object in that
 * order. It then adds components and fills the public fields the scripts read, as the Inspector
 * would. Txt and Btn add UI parts, Named makes assets with names that Show prints, and Trigger
 * gives a script a BoxCollider first. Hitbox, Race and Mission build the repeated gameplay pieces,
 * and Sound supplies the audio and ads objects both scenes share.
 */
using Stubs;
using UltraReal.WeaponSystem;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The two scenes, built in code with every field wired as the Inspector would (scene files are
/// not part of the scripts). An object that a script runs on is named for its role; an object
/// wired into a field is named after the field.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The builder methods are stored here, not run. Program loads "MainMenu", which must match
        // its key.
        Host.Scenes["MainMenu"] = MainMenu;
        Host.Scenes["GamePlay"] = GamePlay;
    }

    /// <summary>
    /// The tag is set as the object is made. A child's localPosition is reset to zero so it starts
    /// at its parent's position. Active state is set last, so an object built inactive is parented
    /// first and then switched off, and components added later sit on an inactive object.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>An object at `position`, taken from its parent's position when it has one.</summary>
    static GameObject Obj(string name, Vector3 position, string tag = "Untagged", GameObject parent = null)
    {
        // Always passes active true; only the first overload can build inactive objects.
        GameObject go = Obj(name, parent, true, tag);
        go.transform.localPosition = position;
        return go;
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        // The Text sits on its own new child object, so every label is a separate named object.
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Button>();
    }

    /// <summary>
    /// Needs a parameterless constructor. The name is what Format prints for these assets, so Show
    /// lists them as Music, Paint0 and so on.
    /// </summary>
    static T Named<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    static T Trigger<T>(GameObject go) where T : Component
    {
        // The collider is added before the script, so it is already on the object when the script
        // is added. Send also needs an enabled collider on each side for a contact.
        go.AddComponent<BoxCollider>();
        return go.AddComponent<T>();
    }

    static SoundController Sound()
    {
        GameObject go = Obj("SoundController");
        // Music and the five sound clips are separate named assets on one object.
        SoundController sc = go.AddComponent<SoundController>();
        // Reads an AudioSource right after SoundController is added, so it relies on one existing
        // on the object by then; none is added here.
        go.GetComponent<AudioSource>().clip = Named<AudioClip>("Music");
        sc.buttonSound = Named<AudioClip>("ButtonSound");
        sc.punchHitSound = Named<AudioClip>("PunchHitSound");
        sc.bulletHitSound = Named<AudioClip>("BulletHitSound");
        sc.deathSound = Named<AudioClip>("DeathSound");
        sc.pickUpSound = Named<AudioClip>("PickUpSound");
        sc.levelCompleteSound = Named<AudioClip>("LevelCompleteSound");
        // AdsManager gets its own object and no fields.
        Obj("AdsManager").AddComponent<AdsManager>();
        return sc;
    }

    static void MainMenu()
    {
        // The SoundController is kept so the menu can share its AudioSource and button clip below.
        SoundController sc = Sound();
        GameObject canvas = Obj("CanvasObject");
        MainMenuScript menu = Obj("MainMenu").AddComponent<MainMenuScript>();
        menu.canvasObject = canvas;
        menu.cashTxt = Txt("CashTxt", canvas);
        // Of the panels under the canvas, only MainMenuPanel starts active; quit, settings, popup,
        // loading, selection and more-games start hidden.
        menu.mainMenuPanel = Obj("MainMenuPanel", canvas);
        menu.quitPanel = Obj("QuitPanel", canvas, false);
        menu.settingPanel = Obj("SettingPanel", canvas, false);
        // Both toggles live under SettingPanel, so they start hidden with it.
        menu.Sounds = Obj("Sounds", menu.settingPanel).AddComponent<Toggle>();
        menu.Musics = Obj("Musics", menu.settingPanel).AddComponent<Toggle>();
        menu.GenericPopup = Obj("GenericPopup", canvas, false);
        menu.genericPopupText = Txt("GenericPopupText", menu.GenericPopup);
        // MusicSource is the same AudioSource that holds the Music clip, and ClickSound is the
        // same clip as buttonSound.
        menu.MusicSource = sc.GetComponent<AudioSource>();
        menu.ClickSound = sc.buttonSound;
        menu.loading = Obj("Loading", canvas, false);
        menu.selectionPanel = Obj("SelectionPanel", canvas, false);
        menu.moreGames = Obj("MoreGames", canvas, false);

        // The skin store sits under SelectionPanel, so it starts hidden.
        SkinStoreManger store = Obj("SkinStore", menu.selectionPanel).AddComponent<SkinStoreManger>();
        store.msg = Txt("Msg", store.gameObject);
        store.price = Txt("Price", store.gameObject);
        // BuyPrice starts at "0"; Msg and Price start empty.
        store.buyPrice = Txt("BuyPrice", store.gameObject, "0");
        // Three skin names are paired by index with three popup images, of which only the first,
        // index 0, starts active.
        store.Selectable_RC = new[] { "Turtle_1", "Turtle_2", "Turtle_3" };
        store.rCPopupImg = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            store.rCPopupImg[i] = Obj("RCPopupImg" + i, store.gameObject, i == 0);
        }
        // BuyBtn starts hidden while SelectBtn, UnLockBtn and the two arrows start shown.
        store.BuyBtn = Obj("BuyBtn", store.gameObject, false);
        store.SelectBtn = Obj("SelectBtn", store.gameObject);
        store.unLockBtn = Obj("UnLockBtn", store.gameObject);
        store.nextBtn = Obj("NextBtn", store.gameObject);
        store.prvBtn = Obj("PrvBtn", store.gameObject);

        // The garage object hangs under VehicleSelection_UI, which also goes into
        // vehicleSelection_UI, so the script holds its own parent.
        GameObject garageUI = Obj("VehicleSelection_UI", menu.selectionPanel);
        VehicleSelection garage = Obj("Garage", garageUI).AddComponent<VehicleSelection>();
        GameObject g = garage.gameObject;
        garage.vehicleSelection_UI = garageUI;
        // LoadingPanel sits under the canvas, not the garage, and starts hidden.
        garage.loadingPanel = Obj("LoadingPanel", canvas, false);
        garage.carsPanel = Obj("CarsPanel", g);
        garage.MsgPopUp = Obj("MsgPopUp", g, false);
        garage.EnergyMsg = Txt("EnergyMsg", garage.MsgPopUp);
        // MainCam has no parent and starts inactive; the Camera is added after it is switched off.
        garage.mainCam = Obj("MainCam", null, false);
        garage.mainCam.AddComponent<Camera>();
        garage.vehicle_CenterLock = Obj("Vehicle_CenterLock", g);
        garage.buyBtn = Obj("VehicleBuyBtn", g);
        garage.continueBtn = Btn("ContinueBtn", g).gameObject;
        garage.vehicleBuy_txt = Txt("VehicleBuy_txt", g);
        garage.vehicleMaterialList = new Material[5];
        garage.ColorBtnList = new GameObject[5];
        garage.ColorList = new GameObject[5];
        // One textures array is shared by reference between the three Material_changer components
        // below.
        Texture[] textures = new Texture[5];
        // Each of the five indexes gets one paint material, one texture, one ColorBtn object and
        // one Color button, so all four lists have length 5.
        for (int i = 0; i < 5; i++)
        {
            garage.vehicleMaterialList[i] = Named<Material>("Paint" + i);
            textures[i] = Named<Texture>("Texture" + i);
            garage.ColorBtnList[i] = Obj("ColorBtn" + i, g);
            garage.ColorList[i] = Btn("Color" + i, g).gameObject;
        }
        garage.vehicleList = new GameObject[3];
        garage.vehicleBodyList = new GameObject[3];
        garage.vehicle_LowerLockList = new GameObject[3];
        garage.StatsList = new GameObject[3];
        // Each of the three vehicles gets a body child, a lower lock, a stats object and a
        // Material_changer, so all four arrays have length 3.
        for (int i = 0; i < 3; i++)
        {
            garage.vehicleList[i] = Obj("Vehicle" + i, g);
            garage.vehicleBodyList[i] = Obj("VehicleBody" + i, garage.vehicleList[i]);
            // The changer sits on the vehicle, but its only renderer is the MeshRenderer on the
            // body child, which carries its own named material.
            Material_changer changer = garage.vehicleList[i].AddComponent<Material_changer>();
            changer.textures = textures;
            changer.renderers = new Renderer[] { garage.vehicleBodyList[i].AddComponent<MeshRenderer>() };
            changer.renderers[0].material = Named<Material>("VehicleBody" + i + "Material");
            garage.vehicle_LowerLockList[i] = Obj("LowerLock" + i, g);
            garage.StatsList[i] = Obj("Stats" + i, g);
        }
        // The popup starts inactive and is linked both ways: it holds the garage script, and the
        // garage holds its object.
        PurchasingPopUp popUp = Obj("PurchasingPopUp", g, false).AddComponent<PurchasingPopUp>();
        popUp.msgTxt = Txt("MsgTxt", popUp.gameObject);
        popUp.vehicleSelection = garage;
        garage.purchasingPopUp = popUp.gameObject;
    }

    static void GamePlay()
    {
        // The returned SoundController isn't needed here; the call is for the objects it creates.
        Sound();
        GameObject player = Obj("Player", Vector3.zero, "Player");
        GameObject police = Obj("Police", new Vector3(0, 0, 40), "Human");
        // Police(Clone) is a second Human-tagged object near the police officer, with no
        // components and referenced by no field.
        Obj("Police(Clone)", new Vector3(5, 0, 40), "Human");
        // The car starts 10 units left of the player, tagged Driving; it is also the level
        // manager's tempVehicle below.
        GameObject car = Obj("Car", new Vector3(-10, 0, 0), "Driving");

        // The police field points at the Police object built above, whose components are added
        // further down.
        GameControl control = Obj("GameControl").AddComponent<GameControl>();
        control.controlMode = ControlMode.simple;
        control.police = police;

        LevelManager levels = Obj("LevelManager").AddComponent<LevelManager>();
        // These five entries are indexed by selectedLevelNo, which GameControl.MissionReset uses
        // to read isTimer. Level 0 is a timed fight, so MissionReset(false) on it starts the
        // timer, while levels 2 to 4 never do. The mission levelNo values set below, 0 to 3, all
        // fall within these five entries.
        levels.levels = new[]
        {
            new LevelManager.Level { levelType = LevelManager.LevelType.Fight, isTimer = true },
            new LevelManager.Level { levelType = LevelManager.LevelType.Race, isTimer = true },
            new LevelManager.Level { levelType = LevelManager.LevelType.Race, isTimer = false },
            new LevelManager.Level { levelType = LevelManager.LevelType.Fight, isTimer = false },
            new LevelManager.Level { levelType = LevelManager.LevelType.Race, isTimer = false },
        };
        levels.playerState = LevelManager.PlayerState.Walk;
        // GameControl.StartTimer counts only while levelState is Start, so no timer runs in this
        // Default state.
        levels.levelState = LevelManager.LevelState.Default;
        levels.tempVehicle = car;

        GameUI ui = Obj("GameUI").AddComponent<GameUI>();
        GameObject u = ui.gameObject;
        // Only KillsTxt and HealthTxt start visible; every panel and marker under GameUI starts
        // hidden.
        ui.ObjectivePanel = Obj("ObjectivePanel", u, false);
        ui.objectiveTxt = Txt("ObjectiveTxt", ui.ObjectivePanel);
        // KillsTxt starts at "0", the same text MissionReset writes when it clears the count.
        ui.killsTxt = Txt("KillsTxt", u, "0");
        ui.healthTxt = Txt("HealthTxt", u);
        ui.time_UI = Obj("Time_UI", u, false);
        ui.timeTxt = Txt("TimeTxt", ui.time_UI);
        ui.leftCar = Obj("LeftCar", u, false);
        ui.leftBike = Obj("LeftBike", u, false);
        ui.completeSelectedMission = Obj("CompleteSelectedMission", u, false);
        ui.pickACar = Obj("PickACar", u, false);
        ui.levelCompleteObj = Obj("LevelCompleteObj", u, false);
        ui.playerKilledObj = Obj("PlayerKilledObj", u, false);
        ui.sliderImg = Obj("SliderImg", u, false).AddComponent<Image>();
        // The slider image starts empty, fillAmount 0.
        ui.sliderImg.fillAmount = 0;
        ui.rampageKillImg = Obj("RampageKillImg", u, false);

        // The camera starts 3 up and 6 behind the player at the origin. LookAt turns it to face
        // the player, down and forward along (0, -3, 6).
        GameObject mainCamera = Obj("MainCamera", new Vector3(0, 3, -6), "MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.transform.LookAt(player.transform);

        // The player: hitboxes, skin and the special-attack objects of its animation events.
        player.AddComponent<Rigidbody>();
        // The player's own collider lets Send deliver trigger and collision messages between the
        // player and other objects.
        player.AddComponent<BoxCollider>();
        ThirdPersonUserControl user = player.AddComponent<ThirdPersonUserControl>();
        PlayerDamage damage = player.AddComponent<PlayerDamage>();
        // Each hitbox is a tagged child with a FightDamageManager of 25 damage. Hands and sword
        // use Punch with box colliders; feet use Kick with sphere colliders.
        damage.rightHandCollider = Hitbox<BoxCollider>("RightHand", player, "Punch");
        damage.leftHandCollider = Hitbox<BoxCollider>("LeftHand", player, "Punch");
        damage.rightFootCollider = Hitbox<SphereCollider>("RightFoot", player, "Kick");
        damage.leftFootCollider = Hitbox<SphereCollider>("LeftFoot", player, "Kick");
        damage.swordCollider = Hitbox<BoxCollider>("SwordObj", player, "Punch");
        // The sword's object goes into SwordObj, and its collider goes into swordCollider.
        damage.SwordObj = damage.swordCollider.gameObject;
        damage.arrow = Obj("Arrow", player);
        // pTarget sits one unit above the player and is stored in no field.
        Obj("pTarget", new Vector3(0, 1, 0), "Untagged", player);
        SkinChanger skin = Obj("Body", player).AddComponent<SkinChanger>();
        skin.gameObject.AddComponent<SkinnedMeshRenderer>().material = Named<Material>("DefaultSkin");
        // Three skin materials, as many as the store's three skin names; the body renderer starts
        // on DefaultSkin.
        skin.skinMaterial = new[] { Named<Material>("Skin0"), Named<Material>("Skin1"), Named<Material>("Skin2") };

        // The special-attack objects start inactive under the player.
        user.iceBtn = Obj("IceBtn", player, false);
        user.TelePort = Obj("TelePort", player, false);
        user.throwBtn = Obj("ThrowBtn", player, false);
        user.snowBtn = Obj("SnowBtn", player, false);
        user.fireBtn = Obj("FireBtn", player, false);
        user.fireBtn1 = Obj("FireBtn1", player, false);
        user.fireBlow = Obj("FireBlow", player, false);
        user.snowBomb = Obj("SnowBomb", player, false);
        // InfRocketbtn has no parent and starts active, unlike the other attack objects.
        user.InfRocketbtn = Obj("InfRocketbtn");
        // The visible buttons are added under GameUI, not the player.
        user.iceBtnVisible = Btn("IceBtnVisible", u);
        user.throwBtnVisible = Btn("ThrowBtnVisible", u);
        user.fireBtnVisible = Btn("FireBtnVisible", u);
        user.snowBtnVisible = Btn("SnowBtnVisible", u);
        user.fireblowBtnVisible = Btn("FireblowBtnVisible", u);
        user.snowBombBtnVisible = Btn("SnowBombBtnVisible", u);
        user.InfRocketbtnVisible = Btn("InfRocketbtnVisible", u);
        // Each spawn point is offset in the player's local space. The player isn't rotated, so
        // local +z here is world +z, one unit ahead at height 1.
        user.iceSpawn = Obj("IceSpawn", new Vector3(0, 1, 1), "Untagged", player).transform;
        user.iceGameObject = Obj("IceGameObject", player).transform;
        user.throwSpawn = Obj("ThrowSpawn", new Vector3(0, 1, 1), "Untagged", player).transform;
        user.throwGameObject = Obj("ThrowGameObject", player).transform;
        user.fireSpawn = Obj("FireSpawn", new Vector3(0, 1, 1), "Untagged", player).transform;
        user.fireGameObject = Obj("FireGameObject", player).transform;
        user.snowSpawn = Obj("SnowSpawn", new Vector3(0, 1, 1), "Untagged", player).transform;
        user.snowGameObject = Obj("SnowGameObject", player).transform;
        user.ParticleDistortionEffect = Obj("ParticleDistortionEffect", player).transform;
        user.ParticleDistrotionSP = Obj("ParticleDistrotionSP", new Vector3(0, 1, 2), "Untagged", player).transform;
        user.InfernoRocketSpawn = Obj("InfernoRocketSpawn", new Vector3(0, 2, 1), "Untagged", player).transform;
        user.Infernothrow = Obj("Infernothrow", player).transform;

        // A civilian walking its way, the police officer with his launcher, an enemy, a biker.
        CivilianDamage civilian = Obj("Civilian", new Vector3(5, 0, 5), "Human").AddComponent<CivilianDamage>();
        civilian.gameObject.AddComponent<AICharacterControl>();
        civilian.gameObject.AddComponent<Rigidbody>();
        civilian.gameObject.AddComponent<BoxCollider>();
        civilian.blood = Obj("CivilianBlood", civilian.gameObject, false);
        // No NavMeshAgent is added directly here, so the agent read on this line is expected to
        // come with one of the components added above. The destination (5, 0, 100) lies straight
        // along +z.
        civilian.GetComponent<NavMeshAgent>().SetDestination(new Vector3(5, 0, 100));

        police.AddComponent<Rigidbody>();
        police.AddComponent<BoxCollider>();
        police.AddComponent<ThirdPersonCharacter>();
        // The police officer gets a NavMeshAgent directly, unlike the civilian.
        police.AddComponent<NavMeshAgent>();
        // CivilianDamage is reused for the officer, with his own hidden blood object.
        police.AddComponent<CivilianDamage>().blood = Obj("PoliceBlood", police, false);
        police.AddComponent<PoliceShoot>();
        Obj("Launcher", police).AddComponent<UltraRealLauncherBase>();

        GameObject enemyObj = Obj("Enemy", new Vector3(10, 0, 0), "Enemy");
        // Animator, agent, collider and Rigidbody are all added before EnemyController, so they
        // are on the object when it is added.
        enemyObj.AddComponent<Animator>();
        enemyObj.AddComponent<NavMeshAgent>();
        enemyObj.AddComponent<SphereCollider>();
        enemyObj.AddComponent<Rigidbody>();
        EnemyController enemy = enemyObj.AddComponent<EnemyController>();
        enemy.leftHandCol = Obj("LeftHandCol", enemyObj).AddComponent<BoxCollider>();
        enemy.rightHandCol = Obj("RightHandCol", enemyObj).AddComponent<BoxCollider>();
        // The health bar image sits two levels down, under Enemy then HealthBarCanvas.
        enemy.HealthBar = Obj("HealthBar", Obj("HealthBarCanvas", enemyObj)).AddComponent<Image>();
        enemy.blood = Obj("EnemyBlood", enemyObj, false);

        GameObject bike = Obj("Bike", new Vector3(0, 0, -20), "Biker");
        // The bike runs as an AI vehicle, while the car below is set as the player's.
        bike.AddComponent<AIVehicle>().vehicleStatus = VehicleStatus.AI;
        bike.AddComponent<Rigidbody>();
        bike.AddComponent<BoxCollider>();
        GameObject rider = Obj("Rider", bike);
        bike.AddComponent<BikeComponents>().driver = rider;
        // The rider gets a BoxCollider from Trigger, so it can take part in contacts through Send.
        Trigger<bikerTrigger>(rider);
        rider.AddComponent<AudioSource>().clip = Named<AudioClip>("RiderHitSound");
        GameObject riderBody = Obj("RiderBody", rider);
        riderBody.AddComponent<Rigidbody>().isKinematic = true;
        // RiderBody starts kinematic with its collider disabled, so a contact sent to it fails the
        // enabled-collider check in Send.
        riderBody.AddComponent<BoxCollider>().enabled = false;

        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        car.AddComponent<AIVehicle>().vehicleStatus = VehicleStatus.Player;
        // CarBody is a child tagged Vehicle with its own collider, apart from the car's collider.
        Obj("CarBody", car, true, "Vehicle").AddComponent<BoxCollider>();

        // Missions: a fight checkpoint, a race checkpoint with the car finish under it and a race on foot.
        checkPoint mission0 = Mission("Mission0", 0, new Vector3(20, 0, 0));
        checkPoint mission1 = Mission("Mission1", 1, new Vector3(-20, 0, 0));
        checkPoint mission2 = Mission("Mission2", 2, new Vector3(20, 0, -20));
        // CarFinish is placed relative to Mission1: local (0, 0, 60) under (-20, 0, 0) puts it at
        // world (-20, 0, 60).
        LevelCompletePoint carFinish = Trigger<LevelCompletePoint>(Obj("CarFinish", new Vector3(0, 0, 60), "Untagged", mission1.gameObject));
        // The finish shares Mission1's marker as its sprite, and Mission1Particle sits under
        // Mission1 rather than under the finish.
        carFinish.sprite = mission1.hide_me;
        carFinish.particle = Obj("Mission1Particle", mission1.gameObject);
        carFinish.levelCompletePartcale = Obj("CarFinishParticle", carFinish.gameObject, false);
        Obj("LevelPoints").AddComponent<LevelPoints>();

        // RaceCheckpoints has three checkpoints with a hidden finish; FootRace has two with an
        // active finish. All checkpoints start active here, and CheckpointController.Start then
        // leaves only the first of each group shown.
        Race("RaceCheckpoints", "Checkpoint", 3, new Vector3(0, 0, 100), "RaceFinish", false);
        Race("FootRace", "FootCheckpoint", 2, new Vector3(40, 0, -40), "FootFinish", true);

        FlyingMissionScript flying = Trigger<FlyingMissionScript>(Obj("FlyingMission", new Vector3(0, 0, 30)));
        flying.gameObject.AddComponent<bl_MiniMapItem>();
        // Level 3 is a Fight level without a timer in the levels array above.
        flying.levelNo = 3;
        flying.objPanel = ui.ObjectivePanel;
        flying.sprite = Obj("FlyingMissionMarker", flying.gameObject);
        flying.sprite.AddComponent<SpriteRenderer>();
        flying.particle = Obj("FlyingMissionParticle", flying.gameObject);
        // FlyFinish is local (0, 50, 200) under FlyingMission at (0, 0, 30), so it ends up at
        // world (0, 50, 230). It shares the mission's marker and particle.
        LevelCompletePoint flyFinish = Trigger<LevelCompletePoint>(Obj("FlyFinish", new Vector3(0, 50, 200), "Untagged", flying.gameObject));
        flyFinish.sprite = flying.sprite;
        flyFinish.particle = flying.particle;
        flyFinish.levelCompletePartcale = Obj("FlyFinishParticle", flyFinish.gameObject, false);
        flying.levelPoint = flyFinish.gameObject;

        // A chain of gems, two objectives, a hurdle, a pickup and a billboard.
        DimondPickup[] gems = new DimondPickup[3];
        // The loop counts down so that gems[i + 1] already exists when gem i links to it. At i = 2
        // nextdimond is null, at 1 it is Gem3, and at 0 it is Gem2.
        for (int i = 2; i >= 0; i--)
        {
            // Gems stand at (30, 0, 0), (30, 0, 10) and (30, 0, 20).
            gems[i] = Trigger<DimondPickup>(Obj("Gem" + (i + 1), new Vector3(30, 0, 10 * i)));
            gems[i].gameObject.AddComponent<MeshRenderer>();
            gems[i].gameObject.AddComponent<bl_MiniMapItem>();
            gems[i].prtcl = Obj("Gem" + (i + 1) + "Particle", gems[i].gameObject).AddComponent<ParticleSystem>();
            gems[i].nextdimond = i < 2 ? gems[i + 1].gameObject : null;
            // Only Gem1, at index 0, starts active.
            gems[i].gameObject.SetActive(i == 0);
        }
        // gems[2] is Gem3, the last in the chain.
        gems[2].isFinal = true;

        GameObject arrow = Obj("ObjectiveArrow");
        // Objective2 is built first so Objective1 can point to it, and it starts inactive. Both
        // share one arrow object.
        ObjectiveTrigger objective2 = Trigger<ObjectiveTrigger>(Obj("Objective2", new Vector3(-30, 0, 20)));
        objective2.gameObject.AddComponent<bl_MiniMapItem>();
        objective2.objectiveMsg = "Reach the last point";
        objective2.arrow = arrow;
        objective2.gameObject.SetActive(false);
        ObjectiveTrigger objective1 = Trigger<ObjectiveTrigger>(Obj("Objective1", new Vector3(-30, 0, 10)));
        objective1.gameObject.AddComponent<bl_MiniMapItem>();
        objective1.nextObject = objective2.gameObject;
        objective1.objectiveMsg = "Go to the next point";
        objective1.arrow = arrow;
        // Only Objective1 sets HideArrow.
        objective1.HideArrow = true;

        // Entering a mission checkpoint hides four other starts: one other mission checkpoint
        // (other1), the flying mission, the first gem and the first objective.
        mission0.other1 = mission1.gameObject;
        mission1.other1 = mission0.gameObject;
        // Mission2 names Mission0, not Mission1, as its other1.
        mission2.other1 = mission0.gameObject;
        foreach (checkPoint mission in new[] { mission0, mission1, mission2 })
        {
            mission.othrer2 = flying.gameObject;
            mission.other3 = gems[0].gameObject;
            mission.other4 = objective1.gameObject;
        }

        // The hurdle floats 5 units up at z 60, tagged Hurdles, with only a collider.
        Obj("Hurdle", new Vector3(0, 5, 60), "Hurdles").AddComponent<BoxCollider>();
        // The pickup's collider comes from Trigger.
        Trigger<OnCollisionHide>(Obj("Pickup", new Vector3(3, 0, 3)));
        Obj("Billboard", new Vector3(0, 0, 10)).AddComponent<lookatPlayer>();
        Obj("VehicleSettings").AddComponent<VehicleSettings>();
    }

    static T Hitbox<T>(string name, GameObject parent, string tag) where T : Collider
    {
        // The tag is set on the hitbox object itself, so whatever touches it can tell punch from
        // kick.
        GameObject box = Obj(name, parent, true, tag);
        // FightDamageManager is added before the collider, and only the collider is returned.
        box.AddComponent<FightDamageManager>().dmgAmount = 25;
        return box.AddComponent<T>();
    }

    /// <summary>A group of race checkpoints in order and its finish, the last one's FinalDestination.</summary>
    static void Race(string name, string checkpointName, int count, Vector3 position, string finishName, bool finishActive)
    {
        // The group is placed at position, and its checkpoints and finish start at that same
        // point, since Obj puts children at local zero.
        CheckpointController race = Obj(name, position).AddComponent<CheckpointController>();
        // The finish is created before the checkpoints and linked back to the controller.
        FinishPoint finish = Trigger<FinishPoint>(Obj(finishName, race.gameObject, finishActive));
        finish.controler = race;
        race.CheckpointsList = new Checkpoint[count];
        for (int i = 0; i < count; i++)
        {
            // Checkpoints are numbered from 1, so count 3 gives Checkpoint1 to Checkpoint3. Every
            // one points to the same finish object.
            race.CheckpointsList[i] = Trigger<Checkpoint>(Obj(checkpointName + (i + 1), race.gameObject));
            race.CheckpointsList[i].gameObject.AddComponent<bl_MiniMapItem>();
            race.CheckpointsList[i].FinalDestination = finish.gameObject;
        }
    }

    static checkPoint Mission(string name, int levelNo, Vector3 position)
    {
        checkPoint mission = Trigger<checkPoint>(Obj(name, position));
        mission.gameObject.AddComponent<bl_MiniMapItem>();
        mission.levelNo = levelNo;
        // The marker is a child named after the mission, such as Mission1Marker; CarFinish later
        // reuses Mission1's marker as its sprite.
        mission.hide_me = Obj(name + "Marker", mission.gameObject);
        mission.hide_me.AddComponent<SpriteRenderer>();
        return mission;
    }
}
