// Stand-in for the Unity player's scenes (not to be had here): the five scenes built from code,
// every object by the name the scripts look up, with blank placeholder art and sounds.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // Array order sets the indexes used by Application.LoadLevel(int) and by "load N":
        // mainMenu 0, playerSelect 1, gamePlay 2, gameOver 3, credits 4.
        Engine.scenes = new (string, System.Action)[]
        {
            ("mainMenu", MainMenu), ("playerSelect", PlayerSelect), ("gamePlay", GamePlay), ("gameOver", GameOver), ("credits", Credits)
        };
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are offsets from the parent. SetActive
    /// comes last, and an object created inactive gets no Awake for components added later until it
    /// is activated.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each asset is blank and carries only its name, which is what AudioPlayer.playSound matches
    /// clips against.
    /// </summary>
    static T Art<T>(string name) where T : Object, new() => new T { name = name };
    /// <summary>
    /// Three textures named after the prefix: "body" gives body0, body1 and body2.
    /// </summary>
    static Texture[] Textures(string name) => new[] { Art<Texture>(name + "0"), Art<Texture>(name + "1"), Art<Texture>(name + "2") };

    /// <summary>
    /// The collider is a box centred on the object's position. A trigger box makes overlaps send
    /// OnTriggerEnter instead of OnCollisionEnter.
    /// </summary>
    static GameObject Box(GameObject g, float width, float height, float length, bool trigger = false)
    {
        Collider box = g.AddComponent<Collider>();
        box.size = new Vector3(width, height, length);
        box.isTrigger = trigger;
        return g;
    }

    /// <summary>
    /// The AudioSource is added before AudioPlayer so that AudioPlayer's audio property finds it;
    /// the only clip offered is "button".
    /// </summary>
    static void Sounds()
    {
        GameObject g = Obj("AudioPlayer");
        g.AddComponent<AudioSource>();
        g.AddComponent<AudioPlayer>().clips = new[] { Art<AudioClip>("button") };
    }

    /// <summary>
    /// Every spawner made here gets the same x range, -2 to 2, and the same y of 0.5; only the
    /// spawned object and waitTime differ.
    /// </summary>
    static spawner Spawner(string name, GameObject thing, float waitTime)
    {
        spawner s = Obj(name).AddComponent<spawner>();
        s.objects = new[] { thing };
        s.waitTime = waitTime;
        s.xMinusPosition = -2;
        s.xPlusPosition = 2;
        s.yPosition = 0.5f;
        return s;
    }

    /// <summary>
    /// The car becomes a prefab before Traffic is added, so Traffic gets no Awake on this copy and
    /// runs only in copies made by Instantiate; its blast effect is a prefab as well.
    /// </summary>
    static GameObject Car()
    {
        GameObject car = Box(Engine.Prefab(Obj("car")), 1, 1, 2);
        car.tag = "traffic";
        Traffic traffic = car.AddComponent<Traffic>();
        traffic.blastSound = Art<AudioClip>("blast");
        traffic.blastEffect = Engine.Prefab(Obj("blast"));
        return car;
    }

    static void MainMenu()
    {
        Sounds();
        Obj("Menu").AddComponent<mainMenu>().background = Art<Texture>("background");
        // An empty object is given the name "car 1", the same name the bike body carries in
        // gamePlay.
        Obj("car 1");
        Spawner("TrafficSpawner", Car(), 3);
    }

    static void PlayerSelect()
    {
        Sounds();
        GameObject players = Obj("Players");
        Obj("bike1", players);
        // The second bike sits 13 units along x from the Players object.
        Obj("bike2", players, 13);
        Obj("Select").AddComponent<playerSelect>().isButtons = true;
    }

    static void GamePlay()
    {
        GM gm = Obj("A_Manager").AddComponent<GM>();
        gm.coinSound = Art<AudioClip>("coin");
        GameObject meter = Obj("SpeedoMeter");
        meter.AddComponent<speedo>().guiT = meter.AddComponent<GUIText>();
        GameObject countdown = Obj("Countdown");
        countdown.AddComponent<oneTwoThree>().guiT = countdown.AddComponent<GUIText>();

        // The player's 1×1×2 box is centred at y 0.5, so its underside lies at y 0, the top face
        // of each road box (centred at -0.5 with height 1).
        GameObject player = Box(Obj("player", null, 0, 0.5f), 1, 1, 2);
        AudioSource engine = player.AddComponent<AudioSource>();
        engine.loop = true;
        Player bike = player.AddComponent<Player>();
        bike.gearsValue = new[] { 1.5f, 1.6f, 1.5f, 1.6f };
        // The engine AudioSource starts with the same clip asset as normalSpeed.
        bike.normalSpeed = engine.clip = Art<AudioClip>("normalSpeed");
        bike.highSpeed = Art<AudioClip>("highSpeed");
        bike.crash = Art<AudioClip>("crash");
        bike.body = Obj("car 1", player);
        bike.rareTyre = Obj("rareTyre", player);
        // Rockets and shield start inactive, so their behaviours get Awake only once they are
        // activated.
        bike.rockets = Obj("rockets", player, active: false);
        bike.shield = Obj("shield", player, active: false);
        bike.shield.AddComponent<rotatObject>().speedDirections = new Vector3(0, 5, 0);
        // The camera hangs 2 up and 5 behind the player as a child, so it follows the player's
        // position.
        GameObject camera = Obj("Main Camera", player, 0, 2, -5);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        bike.fireExp = Obj("fireExp", player, active: false);
        bike.fireExp.AddComponent<setActive>();
        // Copies of the wreck prefab carry a Rigidbody, so the engine's Physics step makes them
        // fall.
        bike.bodyIns = Box(Engine.Prefab(Obj("wreck")), 1, 1, 2);
        bike.bodyIns.AddComponent<body>();
        bike.bodyIns.AddComponent<Rigidbody>();

        levelGenerator generator = player.AddComponent<levelGenerator>();
        generator.levels = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Six levels, each 361.875 long, with level i starting at z = (i-1)·361.875: level0 at
            // -361.875, level1 at 0, level2 at 361.875. Only level0 and level1 start active.
            GameObject level = generator.levels[i] = Obj("level" + i, null, 0, 0, (i - 1) * 361.875f, i < 2);
            // The road is centred at half the level length, so for level1 it spans z 0 to 361.875.
            Box(Obj("road", level, 0, -0.5f, 180.9375f), 10, 1, 361.875f);
            // Both triggers are 10 wide, 4 high and 1 deep: one sits 5 units into the level, the
            // other at its middle, 180.9375.
            Box(Obj("deActiveTrigger", level, 0, 0, 5), 10, 4, 1, true);
            Box(Obj("activeTrigger", level, 0, 0, 180.9375f), 10, 4, 1, true);
        }
        generator.snow = Obj("snow", active: false);
        generator.rain = Obj("rain", active: false);

        Material road = Art<Material>("road"), roadSide = Art<Material>("roadSide");
        road.SetVector("_QOffset", new Vector4());
        roadSide.SetVector("_QOffset", new Vector4());
        Obj("Road").AddComponent<RoadCurves>().materials = new[] { road, roadSide };
        GameObject sky = Obj("Sky");
        sky.AddComponent<Renderer>().material = Art<Material>("sky");
        sky.AddComponent<offsetChanger>();
        playerSwitcher skins = Obj("Skins").AddComponent<playerSwitcher>();
        skins.bodyMaterial = Art<Material>("body");
        skins.halmetMaterial = Art<Material>("halmet");
        skins.bikeMaterial = Art<Material>("bike");
        skins.bodyTextures = Textures("body");
        skins.halmetTextures = Textures("halmet");
        skins.bikeTextures = Textures("bike");

        // Loading a scene discards every object, so this scene builds its own car prefab instead
        // of sharing mainMenu's.
        Spawner("TrafficSpawner", Car(), 3);
        GameObject coin = Engine.Prefab(Obj("coin"));
        coin.AddComponent<collectCoin>();
        coin.AddComponent<objectsRotation>().speed = 3;
        // Unlike the traffic spawner, this one runs with waitTime 1, isInLine set, and three x
        // values of -1.5, 0 and 1.5.
        spawner coins = Spawner("CoinSpawner", coin, 1);
        coins.isInLine = true;
        coins.xPositions = new[] { -1.5f, 0, 1.5f };

        GameObject bar = Obj("CoinBar");
        // The bar is also stored in gm.coinBar, which is how GM.sendGem reaches it for every coin.
        ProgressBarCoins coinBar = gm.coinBar = bar.AddComponent<ProgressBarCoins>();
        coinBar.emptyProgress = Obj("barEmpty", bar).AddComponent<GUITexture>();
        coinBar.fillProgress = Obj("barFill", bar).AddComponent<GUITexture>();
        coinBar.EmptyProgressPosition = new Rect(0, 0, 300, 20);
        // The fill rect starts at width 0 beside an empty rect 300 wide, with both 20 high.
        coinBar.FullProgressPosition = new Rect(0, 0, 0, 20);
        coinBar.perCoinNumber = 10;
        coinBar.fullAnimation = Obj("barFull", bar, active: false);
        coinBar.fullAnimation.AddComponent<setActive>();
        coinBar.fullSound = Art<AudioClip>("full");
    }

    static void GameOver()
    {
        // This scene has no AudioPlayer, because Sounds is not called here.
        Obj("GameOver").AddComponent<gameOver>();
    }

    static void Credits()
    {
        Sounds();
        Obj("Credits").AddComponent<credits>().background = Art<Texture>("creditsBackground");
        Obj("Secret").AddComponent<secretBox>();
    }
}
