/*
 * Builds scene 0 entirely in code when the engine loads it. Build creates the menu camera, the
 * rocking menu boat and the GameManager, then audio, UI panels, ship prefabs, the thirty level
 * objective groups and the AI traffic. The GameManager must exist first because the menus and HUD
 * bind buttons to its methods and store their objects in its fields. Helpers Obj, Ui, Mark, Btn,
 * Txt and Img each create one named object and return it so callers can keep it in a script field.
 * PanelHome is the only panel left active; level groups and ship prefabs also start inactive.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Scene 0, built in code as the editor would have saved it: menus, HUD, ships, the thirty
/// levels' objectives, sound and AI traffic, every field the scripts read set by hand.
/// </summary>
public static class Scene
{
    // One letter a level: Ferry, Cargo, Racing, reScue. Levels 28 and 29 have a TempDestination.
    public const string LevelTypes = "FCRSFCRSFCRSFCRSFCRSFCRSFCRFCS";
    /// <summary>
    /// Level n's spawn point and objectives sit at x = (n - 1) * 1000, so level 3 starts at x =
    /// 2000.
    /// </summary>
    public const float LevelSpacing = 1000f;

    /// <summary>
    /// Shared, so every tick image and GameManager's spr_done and spr_notdone refer to the same two
    /// sprites.
    /// </summary>
    static Sprite done, notDone;

    public static void Build()
    {
        // Created before anything calls Img, which hands these out for "done" and "notdone".
        done = new Sprite { name = "done" };
        notDone = new Sprite { name = "notdone" };

        // The menu camera sits 20 units behind the menu boat at z -3000, away from the level
        // courses near z 0.
        GameObject cameraUI = Obj("CameraUI", null, new Vector3(0, 5, -3020));
        cameraUI.AddComponent<Camera>();
        GameObject menuBoat = Obj("MenuBoat", null, new Vector3(0, 0, -3000));
        BoatAnimation rocking = menuBoat.AddComponent<BoatAnimation>();
        // The boat rocks about its z axis between -5 and 5, which Host's show reports as roll.
        rocking.FromZ = -5;
        rocking.ToZ = 5;

        GameManager gm = Obj("GameManager", null, Vector3.zero).AddComponent<GameManager>();
        gm.spr_pause = new Sprite { name = "pause" };
        gm.spr_failed = new Sprite { name = "failed" };
        gm.spr_levelcompleted = new Sprite { name = "completed" };
        gm.spr_done = done;
        gm.spr_notdone = notDone;
        gm.CameraUI = cameraUI;

        BuildAudio();
        Transform canvas = Ui("Canvas", (Transform)null).transform;
        BuildMenus(gm, canvas);
        BuildHud(gm, canvas);
        BuildShips(gm);
        BuildLevels(gm);
        BuildTraffic();
    }

    static void BuildAudio()
    {
        Audio_Controller audio = Obj("Audio", null, Vector3.zero).AddComponent<Audio_Controller>();
        audio.MenuMusic = Sound("MenuMusic", audio);
        audio.EngineLoop = Sound("EngineLoop", audio);
        audio.DestinationSound = Sound("DestinationSound", audio);
        audio.CollectingSound = Sound("CollectingSound", audio);
        audio.LevelFinishSound = Sound("LevelFinishSound", audio);
        audio.LevelFailedSound = Sound("LevelFailedSound", audio);
    }

    static AudioSource Sound(string name, Component owner)
    {
        // Each source is a child of the audio object.
        return Obj(name, owner.transform, Vector3.zero).AddComponent<AudioSource>();
    }

    static void BuildMenus(GameManager gm, Transform canvas)
    {

        GameObject home = Ui("PanelHome", canvas);
        Btn("Career", home, gm.ButtonCareer);
        Btn("Settings", home, gm.ButtonSettings);
        Btn("Roaming", home, gm.ButtonRoaming);
        gm.levenoathome = Txt("HomeLevel", home, "");
        gm.PanelHome = home;

        GameObject levels = Ui("PanelLevels", canvas);
        for (int n = 1; n <= 30; n++)
        {
            LevelID id = Ui("Level" + n, levels).AddComponent<LevelID>();
            // ShipType comes from TypeOf, so levels 28 and 29 are ferry and cargo even though the
            // four-letter cycle breaks there.
            id.ShipType = TypeOf(n);
            Txt("Label", id.gameObject, n.ToString());
            // As on a fresh install, only the first level is open.
            Btn(id.gameObject, id.ButtonChooseLevel).interactable = n == 1;
        }
        // ButtonBack gets a different number per panel: 1 here, 2 for settings, 0 for ship
        // selection and 3 for game over.
        Btn("Back", levels, () => gm.ButtonBack(1));
        levels.SetActive(false);
        gm.PanelLevels = levels;

        GameObject settings = Ui("PanelSettings", canvas);
        AudioManager audio = settings.AddComponent<AudioManager>();
        audio.btnMusicOn = Btn("MusicOn", settings, audio.ButtonMusicOn);
        audio.btnMusicOff = Btn("MusicOff", settings, audio.ButtonMusicOff);
        audio.btnSFXOn = Btn("SFXOn", settings, audio.ButtonSFXOn);
        audio.btnSFXOff = Btn("SFXOff", settings, audio.ButtonSFXOff);
        // Music and SFX start with their On buttons locked and their Off buttons open.
        audio.btnMusicOn.interactable = false;
        audio.btnSFXOn.interactable = false;
        // The hand layout is read at launch, so its script sits on the always-active canvas.
        LoadLeftHandRightHand hands = canvas.gameObject.AddComponent<LoadLeftHandRightHand>();
        Btn("LeftHand", settings, hands.SetToLeftHand);
        Btn("RightHand", settings, hands.SetToRightHand);
        hands.LeftButtonSelected = Img("LeftSelected", settings, "tick");
        hands.RightButtonSelected = Img("RightSelected", settings, "tick");
        // Only the left tick is hidden, so the scene opens with the right-hand layout marked.
        hands.LeftButtonSelected.enabled = false;
        Btn("Back", settings, () => gm.ButtonBack(2));
        settings.SetActive(false);
        gm.PanelSettings = settings;

        GameObject select = Ui("PanelSelectShip", canvas);
        ShipSelectionScript ships = select.AddComponent<ShipSelectionScript>();
        GameObject content = Ui("ShipContent", select);
        ships.ShipContent = (RectTransform)content.transform;
        for (int i = 0; i < 7; i++)
        {
            // A fresh copy on each pass, since the lambda would otherwise capture the shared loop
            // variable and every button would call ButtonShip(7).
            int index = i;
            ships.ShipButtons[i] = Btn("Ship" + i, content, () => gm.ButtonShip(index)).gameObject;
            // Buttons are laid 450 units apart along ShipContent and start hidden.
            ships.ShipButtons[i].transform.localPosition = new Vector3(450 * i, 0, 0);
            ships.ShipButtons[i].SetActive(false);
        }
        ships.btnNext = Btn("Next", select, ships.ButtonNextShip).gameObject;
        ships.btnPrv = Btn("Prev", select, ships.ButtonPrvShip).gameObject;
        Btn("Back", select, () => gm.ButtonBack(0));
        select.SetActive(false);
        gm.PanelSelelctShip = select;

        // The on-screen controls' canvas: ButtonHome hides it, so nothing the game needs is in it.
        Ui("CanvasControls", (Transform)null);
    }

    static void BuildHud(GameManager gm, Transform canvas)
    {
        GameObject hud = Ui("PanelHUD", canvas);
        Slider throttle = Ui("Throttle", hud).AddComponent<Slider>();
        // The HUD throttle runs from -1 to 2, wider than the speedboats' own -1 to 1 throttles.
        throttle.minValue = -1;
        throttle.maxValue = 2;
        throttle.transform.localPosition = new Vector3(580, 0, 0);
        SteeringWheel wheel = Ui("Wheel", hud).AddComponent<SteeringWheel>();
        // At most 90 degrees either way, instead of the script's default 180.
        wheel.MaximumAngle = 90;
        wheel.transform.localPosition = new Vector3(-490, -300, 0);
        // Reads the hand-layout script that BuildMenus put on the canvas, so BuildMenus must run
        // first.
        LoadLeftHandRightHand hands = canvas.GetComponent<LoadLeftHandRightHand>();
        // The same throttle and wheel objects go to both the hand layout and GameManager.
        hands.SpeedSlider = gm.SpeedController = throttle.gameObject;
        hands.Steering = gm.Steering = wheel.gameObject;

        gm.txtSpeed = Txt("Speed", hud, "");
        gm.levenodis = Txt("LevelNo", hud, "");
        gm.HealthBar = Img("HealthBar", hud, "health");
        gm.buttonChangeCam = Btn("ChangeCam", hud, gm.ChangeCamera).gameObject;
        Btn("Pause", hud, gm.ButtonPause);
        Btn("Rescue", hud, gm.RescueMe);
        GameObject timer = Ui("Timer", hud);
        timer.AddComponent<Timer>();
        // Timer reads the Text on its own object on each update, so both components must share one
        // object.
        timer.AddComponent<Text>();
        gm.TimerObject = timer;
        gm.txtMsg = Txt("Message", hud, "");
        gm.txtMsg.enabled = false;
        gm.DestinationPointer = Img("DestinationPointer", hud, "arrow").gameObject;
        hud.SetActive(false);
        gm.PanelHUD = hud;

        GameObject over = Ui("PanelGameOver", canvas);
        gm.imgGamestatus = Img("Status", over, "pause");
        gm.txtObjective1 = Txt("Objective1", over, "");
        gm.txtObjective2 = Txt("Objective2", over, "");
        gm.txtObjective3 = Txt("Objective3", over, "");
        gm.imgObjective1 = Img("Tick1", over, "notdone");
        gm.imgObjective2 = Img("Tick2", over, "notdone");
        gm.imgObjective3 = Img("Tick3", over, "notdone");
        gm.resume = Btn("Resume", over, gm.ButtonResume).gameObject;
        // Retry and Home each get two listeners, run in the order added: the button's own method,
        // then Buttonretry.
        Btn("Retry", over, gm.ButtonRetry).onClick.AddListener(gm.Buttonretry);
        Btn("Home", over, gm.ButtonHome).onClick.AddListener(gm.Buttonretry);
        gm.btn_GameoverClose = Btn("Close", over, () => gm.ButtonBack(3)).gameObject;
        over.SetActive(false);
        gm.PanalGameOver = over;
    }

    // The seven ships of ListOfShips, kept under an inactive holder as prefabs.
    static void BuildShips(GameManager gm)
    {
        GameObject prefabs = Obj("Prefabs", null, Vector3.zero);
        prefabs.SetActive(false);
        // The order fixes ship indices 0 to 6 for the seven Ship buttons: three ferries, two cargo
        // ships built by Ferry with less force, then the racing and rescue speedboats.
        gm.ListOfShips.Add(Ferry("FerryA", prefabs, 30, 15));
        gm.ListOfShips.Add(Ferry("FerryB", prefabs, 32, 16));
        gm.ListOfShips.Add(Ferry("FerryC", prefabs, 34, 17));
        gm.ListOfShips.Add(Ferry("CargoA", prefabs, 26, 13));
        gm.ListOfShips.Add(Ferry("CargoB", prefabs, 27, 14));
        gm.ListOfShips.Add(Speedboat("Racing boat", prefabs, 1000, 20, 50));
        gm.ListOfShips.Add(Speedboat("RescueBoat", prefabs, 600, 12, 40));

        GameObject roam = Obj("RoamingSpawnPoints", null, Vector3.zero);
        // Three roaming starts, 1000 apart along x at z -2000, facing 0, 90 and 180 degrees.
        gm.RoamingSpawnPoints = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            gm.RoamingSpawnPoints[i] = Obj("Roam" + (i + 1), roam.transform, new Vector3(1000 * i, 0, -2000)).transform;
            gm.RoamingSpawnPoints[i].rotation = Quaternion.Euler(0, 90 * i, 0);
        }
    }

    static GameObject Ferry(string name, GameObject holder, float force, float secondGear)
    {
        GameObject ship = Obj(name, holder.transform, Vector3.zero);
        ship.AddComponent<Rigidbody>();
        ship.AddComponent<Collider>().radius = 2;
        BoatController boat = ship.AddComponent<BoatController>();
        // Force rises from 30 to 34 and the second-gear limit from 15 to 17 across the three
        // ferries; backward force, first gear and turning are the same for all five ships.
        boat.MaximumForce = force;
        boat.BackwardForce = 20;
        boat.FirstGearLimit = 10;
        boat.SecondGearLimit = secondGear;
        boat.TurningForce = 100;

        // Child 0: the first-person camera, with the deck of levers in front of it.
        GameObject fps = Obj("FPSCam", ship.transform, new Vector3(0, 3, 0));
        fps.tag = "MainCamera";
        fps.AddComponent<Camera>();
        SteeringController deck = fps.AddComponent<SteeringController>();
        deck.Deck = Obj("Deck", fps.transform, Vector3.zero);
        deck.LeftController = Lever("LeftLever", deck.Deck, -0.8f, "LeftController");
        deck.RightController = Lever("RightLever", deck.Deck, 0.8f, "RightController");
        deck.SpeedController = Lever("SpeedLever", deck.Deck, 0, "SpeedController");
        Obj("Handle", deck.SpeedController, Vector3.zero);

        boat.TrailParticle_Front = Obj("TrailFront", ship.transform, new Vector3(0, 0, 2));
        boat.TrailParticle_Front.AddComponent<ParticleSystem>();
        boat.TrailParticle_Back = Obj("TrailBack", ship.transform, new Vector3(0, 0, -2));
        boat.TrailParticle_Back.AddComponent<ParticleSystem>();

        // Last child: the third-person rig, off until ChangeCam.
        GameObject rig = Obj("TPSRig", ship.transform, Vector3.zero);
        GameObject tps = Obj("TPSCamera", rig.transform, Vector3.zero);
        tps.AddComponent<Camera>();
        SmoothLookAt look = tps.AddComponent<SmoothLookAt>();
        look.target = ship.transform;
        look.height = 8;
        look.distance = 15;
        look.doRotate = true;
        rig.SetActive(false);
        return ship;
    }

    // Levers sit 2 units ahead of and 0.5 below the camera: see README for their screen points.
    static Transform Lever(string name, GameObject deck, float x, string tag)
    {
        GameObject lever = Obj(name, deck.transform, new Vector3(x, -0.5f, 2));
        lever.tag = tag;
        lever.AddComponent<Collider>().radius = 0.2f;
        // Side levers are tilted 45 degrees about z; the centre speed lever, at x 0, stays
        // upright.
        lever.transform.localRotation = Quaternion.Euler(0, 0, x == 0 ? 0 : 45);
        return lever.transform;
    }

    static GameObject Speedboat(string name, GameObject holder, float force, float limit, float turning)
    {
        GameObject boat = Obj(name, holder.transform, Vector3.zero);
        boat.AddComponent<Rigidbody>();
        boat.AddComponent<Collider>().radius = 2;
        RescueShipController control = boat.AddComponent<RescueShipController>();
        // The racing boat gets force 1000, limit 20, turning 50; the rescue boat gets 600, 12, 40;
        // both slow down at rate 2.
        control.SpeedForce = force;
        control.SpeedLimit = limit;
        control.TurningForce = turning;
        control.SlowDownRate = 2;
        // Each speedboat carries its own throttle and wheel as children, separate from the HUD
        // ones.
        control.SpeedController = Ui("BoatThrottle", boat).AddComponent<Slider>();
        control.SpeedController.minValue = -1;
        control.SpeedController.maxValue = 1;
        SteeringWheel wheel = Ui("BoatWheel", boat).AddComponent<SteeringWheel>();
        wheel.MaximumAngle = 90;
        control.Steering = wheel.gameObject;
        GameObject rig = Obj("CamParent", boat.transform, Vector3.zero);
        // A chase camera 6 up and 12 behind the boat, under CamParent.
        Obj("Camera", rig.transform, new Vector3(0, 6, -12)).AddComponent<Camera>();
        return boat;
    }

    // Level n's group lies at x = (n - 1) * LevelSpacing; every course runs north (+z) from its
    // spawn point.
    static void BuildLevels(GameManager gm)
    {
        LevelManager levels = Obj("LevelManager", null, Vector3.zero).AddComponent<LevelManager>();
        Transform spawns = Obj("SpawnPoints", null, Vector3.zero).transform;
        gm.LevelObjectives = Obj("LevelObjectives", null, Vector3.zero).transform;
        for (int n = 1; n <= 30; n++)
        {
            Vector3 origin = new Vector3((n - 1) * LevelSpacing, 0, 0);
            gm.SpawnPoints.Add(Obj("Spawn" + n, spawns, origin).transform);
            GameObject group = Obj("Objectives" + n, gm.LevelObjectives, origin);
            // Groups start inactive; nothing in this class turns them on.
            group.SetActive(false);
            switch (TypeOf(n))
            {
                case TypeOfBoat.FerryShip:
                    // Ferry and cargo levels share the same course and limits (2 Rep, 90 s, no
                    // damage) and differ only in XP, 90 against 120.
                    levels.FerryObjectives.Add(new Ferry { LevelNo = n, Destination = Course(group, n, levels), RepNeed = 2, Time = 90, WithoutAnyDamage = true, XP = 90 });
                    break;
                case TypeOfBoat.CargoShip:
                    levels.CargoObjectives.Add(new Cargo { LevelNo = n, Destination = Course(group, n, levels), RepNeed = 2, Time = 90, WithoutAnyDamage = true, XP = 120 });
                    break;
                case TypeOfBoat.RacingBoat:
                    Transform[] gates = new Transform[3];
                    for (int i = 0; i < 3; i++)
                    {
                        // Three trigger gates, radius 4, at z 40, 80 and 120 ahead of the spawn.
                        gates[i] = Mark("Checkpoint" + (i + 1), group, 0, 40 * (i + 1), 4, "Checkpoint", true);
                    }
                    levels.RacingObjectives.Add(new Racing { LevelNo = n, NoOfCheckpoints = 3, Checkpoints = gates, Time = 60, XP = 150 });
                    break;
                default:
                    // Rescue levels get counts only; no marks are placed for them here.
                    levels.RescueObjectives.Add(new Rescue { LevelNo = n, NoOfPeople = 3, Time = 60, XP = 60 });
                    break;
            }
        }
    }

    // A ferry or cargo course: two Rep points dead ahead, a rock (Obstacle) on the left, a buoy
    // line (Border) on the right, and a wide harbour (Destination) to stop in.
    static Transform Course(GameObject group, int n, LevelManager levels)
    {
        // The Rep points at z 25 and 50 on the centre line are triggers; the rock and the buoy
        // line at z 21 are solid, 24 units apart.
        Mark("Rep1", group, 0, 25, 1.5f, "Rep", true);
        Mark("Rep2", group, 0, 50, 1.5f, "Rep", true);
        Mark("Obstacle", group, -12, 21, 3, "Obstacle", false);
        Mark("Border", group, 12, 21, 3, "Border", false);
        // Only levels 28 and 29 take the two-stage route; every other course gets a visible
        // harbour at z 110 with radius 25.
        if (n != 28 && n != 29)
        {
            return Mark("Destination", group, 0, 110, 25, "Destination", true);
        }
        // The harbour stays hidden until the TempDestination is passed.
        Mark("TempDestination", group, 0, 75, 4, "TempDestination", true);
        // The harbour is parented to a Collectables object whose CollectableManager, listed in
        // LevelObjects, re-enables it once its Destination is set.
        GameObject keeper = Obj("Collectables", group.transform, Vector3.zero);
        keeper.AddComponent<CollectableManager>();
        levels.LevelObjects.Add(keeper);
        Transform harbour = Mark("Destination", keeper, 0, 110, 25, "Destination", true);
        harbour.gameObject.SetActive(false);
        if (n == 28)
        {
            levels.FinalDestination28 = harbour.gameObject;
        }
        else
        {
            levels.FinalDestination29 = harbour.gameObject;
        }
        // The hidden harbour is still returned as the objective's Destination, and it is also
        // stored as FinalDestination28 or 29.
        return harbour;
    }

    static void BuildTraffic()
    {
        // Traffic sits at z 3000, clear of the courses, the roaming starts and the menu boat.
        AIPathScript path = Obj("AIPath", null, new Vector3(0, 0, 3000)).AddComponent<AIPathScript>();
        // A 400 by 400 square around the path origin; the nodes become children in this order.
        Vector3[] corners = { new Vector3(-200, 0, -200), new Vector3(-200, 0, 200), new Vector3(200, 0, 200), new Vector3(200, 0, -200) };
        for (int i = 0; i < corners.Length; i++)
        {
            Obj("Node" + (i + 1), path.transform, corners[i]);
        }
        // The AI ship starts on the first corner in world space, at (-200, 0, 2800).
        AIShipScript ai = Obj("AIShip", null, path.transform.position + corners[0]).AddComponent<AIShipScript>();
        ai.Path = path.transform;
        Obj("Billboard", null, new Vector3(0, 20, 3000)).AddComponent<Billboard>();
        Obj("AIShipManager", null, Vector3.zero).AddComponent<AIShipManager>();
        // As the editor did when the scene was saved: the path fills its Nodes.
        path.gameObject.SendMessage("OnDrawGizmos");
    }

    public static TypeOfBoat TypeOf(int level)
    {
        // Levels 1 to 30 map to LevelTypes indices 0 to 29; any other number throws
        // IndexOutOfRangeException. Any letter other than F, C or R gives a rescue boat.
        switch (LevelTypes[level - 1])
        {
            case 'F': return TypeOfBoat.FerryShip;
            case 'C': return TypeOfBoat.CargoShip;
            case 'R': return TypeOfBoat.RacingBoat;
            default: return TypeOfBoat.RescueBoat;
        }
    }

    static GameObject Obj(string name, Transform parent, Vector3 local)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, so local is relative to the parent, or to the
        // world when parent is null.
        go.transform.parent = parent;
        go.transform.localPosition = local;
        return go;
    }

    static GameObject Ui(string name, Transform parent)
    {
        // UI objects get a RectTransform and keep their default position.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        return go;
    }

    static GameObject Ui(string name, GameObject parent)
    {
        return Ui(name, parent.transform);
    }

    static Transform Mark(string name, GameObject group, float x, float z, float radius, string tag, bool trigger)
    {
        GameObject mark = Obj(name, group.transform, new Vector3(x, 0, z));
        mark.tag = tag;
        Collider c = mark.AddComponent<Collider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return mark.transform;
    }

    static Button Btn(string name, GameObject parent, UnityAction action)
    {
        return Btn(Ui(name, parent), action);
    }

    static Button Btn(GameObject go, UnityAction action)
    {
        // Returns the Button so callers can lock it or add further listeners.
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    static Text Txt(string name, GameObject parent, string text)
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, string sprite)
    {
        Image image = Ui(name, parent).AddComponent<Image>();
        // "done" and "notdone" reuse the shared sprites; any other name gets a new sprite of that
        // name on each call.
        image.sprite = sprite == "done" ? done : sprite == "notdone" ? notDone : new Sprite { name = sprite };
        return image;
    }
}
