/*
 * Builds the three scenes in code as named, tagged and parented objects, adding the components and
 * field values the game scripts read. Register stores the billboard address and hands Engine a
 * builder for each scene name, and Engine runs the builder when that scene loads. Each builder
 * creates its objects through small helpers: Obj, Label, Anim, Box, Pool, Pooled, Coins and
 * Children. Game is the largest builder. It creates the spawners that share SpawnX and the Level
 * parent, a reset zone that lists those spawners as parents, the tutorials, and the managers that
 * receive references to objects made earlier in the method.
 */
using System;
using System.Collections.Generic;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes MainMenu, character and Game in code, with the objects, names, tags, children
/// and inspector values that the scripts look up. The road's top is at y -3, the character runs at
/// x -4, things spawn at x 20 and the reset zone returns them at x -15.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every pool and spawner is placed at this x, so the things they bring in start 24 units ahead
    /// of the character at x -4.
    /// </summary>
    const float SpawnX = 20f;
    /// <summary>
    /// Register sets this and MainMenu reads it, so it must be set before that scene is loaded.
    /// </summary>
    static string billboardUrl;

    public static void Register(string url)
    {
        billboardUrl = url;
        // Registration only stores a builder; no objects are created until Engine loads the named
        // scene.
        Engine.RegisterScene("MainMenu", () => Build("MainMenu", MainMenu));
        Engine.RegisterScene("character", () => Build("character", CharacterSelect));
        Engine.RegisterScene("Game", () => Build("Game", Game));
    }

    static void Build(string name, Action builder)
    {
        // Printed before any object is made, so the output shows the order in which scenes loaded.
        Console.WriteLine("Scene loaded: " + name);
        builder();
    }

    // ------------------------------------------------------------------ helpers

    static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, string tag = "Untagged", bool active = true)
    {
        GameObject go = new GameObject(name) { tag = tag };
        // The parent is set with worldPositionStays false, so the x and y given below are offsets
        // from the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        // Objects made inactive here are the ones a script switches on later, such as screens,
        // characters and tutorial pieces.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Animator Anim(GameObject go, string state)
    {
        Animator a = go.AddComponent<Animator>();
        // The state is played at once, so Screen can report it from the first frame.
        a.Play(state);
        return a;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = true)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        // Colliders are triggers unless false is passed; only the road pieces are solid.
        box.isTrigger = trigger;
        return box;
    }

    static AudioSource Audio(GameObject go)
    {
        return go.AddComponent<AudioSource>();
    }

    static ObjectPooling Pool(string name, Transform parent, Transform level, ObjectPooling.objectpool kind, Vector2 spawnTimes, int count)
    {
        // The pool object sits at SpawnX, and the Level object is set as its ParentTrasform.
        ObjectPooling pool = Obj(name, parent, SpawnX, 0f).AddComponent<ObjectPooling>();
        pool.ObjectPool = kind;
        pool.ParentTrasform = level;
        pool.spawntimerange = spawnTimes;
        // The array has count empty slots, which the caller fills with Pooled items.
        pool.spawnedobjects = new GameObject[count];
        return pool;
    }

    /// <summary>A pooled item: PoolObject, a trigger to meet the reset zone, and a MoveForward that its pool enables.</summary>
    static GameObject Pooled(string name, Transform parent, string tag, float y, float width, float height)
    {
        GameObject go = Obj(name, parent, 0f, y, tag);
        // Parts is given an empty array.
        go.AddComponent<PoolObject>().Parts = new GameObject[0];
        Box(go, width, height);
        go.AddComponent<MoveForward>().enabled = false;
        return go;
    }

    /// <summary>
    /// Coins in a row, each in a slot of its own (the pools put a reused coin back at its slot's
    /// centre), named and tagged "Coin", idle, with its own trigger.
    /// </summary>
    static void Coins(Transform parent, int count, float y, float startX = 0f)
    {
        // Slots are 1.2 apart; with five coins and startX 0 they sit at x 0, 1.2, 2.4, 3.6 and 4.8
        // relative to the parent.
        for (int i = 0; i < count; i++)
        {
            GameObject coin = Obj("Coin", Obj("CoinSlot", parent, startX + i * 1.2f, y).transform, 0f, 0f, "Coin");
            Anim(coin, "CoinIdle01");
            coin.AddComponent<SpriteRenderer>();
            Box(coin, 0.6f, 0.6f);
        }
    }

    static GameObject[] Children(Transform parent, params string[] names)
    {
        List<GameObject> list = new List<GameObject>();
        // Every child is created inactive and the array keeps the order of the names.
        foreach (string n in names) list.Add(Obj(n, parent, 0f, 0f, "Untagged", false));
        return list.ToArray();
    }

    // ------------------------------------------------------------------ MainMenu

    static void MainMenu()
    {
        Obj("Main Camera", null, 0f, 0f, "MainCamera").AddComponent<Camera>();

        GameObject login = Obj("GoogleLoginManager");
        login.AddComponent<GoogleLogin>();
        login.AddComponent<GameStats>();

        TexDownloader downloader = Obj("TexDownloader").AddComponent<TexDownloader>();
        // Without a non-empty address in the environment, TexDownloader keeps its own URL.
        if (!string.IsNullOrEmpty(billboardUrl)) downloader.URL = billboardUrl;

        GameObject bgSound = Obj("BGSound");
        Audio(bgSound).volume = 0.5f;
        bgSound.AddComponent<bgmusic>();
        bgSound.AddComponent<CheckAudioStatus>();

        GameObject settings = Obj("Settings");
        ToggleSettings toggle = settings.AddComponent<ToggleSettings>();
        toggle.ButtonGraphics = Children(settings.transform, "HighQualityOn", "LowQualityOn", "MusicOnGraphic", "MusicOffGraphic");
        toggle.audioeffects = new[] { Audio(Obj("ClickSound", settings.transform)), Audio(Obj("SwooshSound", settings.transform)) };
        toggle.SettingWindow = Obj("SettingWindow", settings.transform, 0f, 0f, "Untagged", false);

        GameObject language = Obj("Language");
        List<GameObject> holders = new List<GameObject>();
        // Each entry is the holder's name, its English text and its Hindi text.
        foreach (string[] words in new[] { new[] { "PlayLabel", "PLAY", "खेलें" }, new[] { "SettingsLabel", "SETTINGS", "सेटिंग्स" } })
        {
            GameObject holder = Obj(words[0], language.transform);
            SwitchLanguageText switcher = holder.AddComponent<SwitchLanguageText>();
            switcher.EnglishText = Label("English", holder.transform, words[1]).gameObject;
            switcher.HindiText = Label("Hindi", holder.transform, words[2]).gameObject;
            holders.Add(holder);
        }
        language.AddComponent<SetLanguagePrefs>().LanguageTextHolders = holders.ToArray();

        GameObject sessions = Obj("SessionStats");
        Text[] sessionTexts = new Text[30];
        // Thirty labels, three for each of ten sessions: i 4 gives i/3+1 = 2 and kinds[4%3], so
        // the name is "Session2Distance".
        for (int i = 0; i < 30; i++)
        {
            string[] kinds = { "Coins", "Distance", "Time" };
            sessionTexts[i] = Label("Session" + (i / 3 + 1) + kinds[i % 3], sessions.transform);
        }
        sessions.AddComponent<ShowGameSessionStats>().sessionText = sessionTexts;

        Obj("LeaderboardButton").AddComponent<ShowLeaderboardOnly>();
        Obj("ShareAndRate").AddComponent<ShareAndRate>();
        Label("Panel_AppInfo", null, "Share and rate");
        Obj("PlayButton").AddComponent<SceneSwitch>();
        Obj("CharacterButton").AddComponent<SceneSwitch>();
        // The same three step prices are used by the copy in the Game scene.
        Obj("UpgradePowerUps").AddComponent<UpgradePowerUps>().StepPrices = new[] { 1500, 3000, 6000 };

        GameObject billboard = Obj("Billboard", null, 3f, 2f);
        billboard.AddComponent<SpriteRenderer>();
        billboard.AddComponent<ApplyBillboardTexture>();
    }

    // ------------------------------------------------------------------ character

    static void CharacterSelect()
    {
        Obj("Main Camera", null, 0f, 0f, "MainCamera").AddComponent<Camera>();
        GameObject holder = Obj("Characters");
        GameObject[] characters = { Obj("Orange", holder.transform), Obj("Green", holder.transform), Obj("Red", holder.transform) };
        foreach (GameObject c in characters) Anim(c, "CharacterIdle");

        // kinds and names are parallel arrays: button i gets selection kind i, and all three
        // buttons share the same characters array.
        SelectCharacter.select[] kinds = { SelectCharacter.select.Next, SelectCharacter.select.Previous, SelectCharacter.select.Confirm };
        string[] names = { "NextButton", "PreviousButton", "ConfirmButton" };
        for (int i = 0; i < 3; i++)
        {
            SelectCharacter select = Obj(names[i]).AddComponent<SelectCharacter>();
            select.characters = characters;
            select.myselection = kinds[i];
        }
        Obj("Canvas_UI").AddComponent<LevelSelector>();
    }

    // ------------------------------------------------------------------ Game

    static void Game()
    {
        GameObject cameraObject = Obj("Main Camera", null, 0f, 0f, "MainCamera");
        // Obj leaves z at 0; the camera is then moved back to z -10.
        cameraObject.transform.position = new Vector3(0f, 0f, -10f);
        cameraObject.AddComponent<Camera>();
        Anim(cameraObject, "CameraIdle");
        cameraObject.AddComponent<SmoothFollowPlayer>().smooth = 5f;

        GameObject level = Obj("Level");

        // Sounds.
        GameObject otherSounds = Obj("OtherSounds");
        Audio(otherSounds);
        AudioClip[] clips = new AudioClip[16];
        // Sixteen placeholder clips named sfx0 to sfx15 fill every slot of the sound list.
        for (int i = 0; i < clips.Length; i++) clips[i] = new AudioClip("sfx" + i);
        otherSounds.AddComponent<PlaySoundEffects>().SoundEffects = clips;
        otherSounds.AddComponent<CheckAudioStatus>();
        GameObject bgMusic = Obj("BGMusic");
        Audio(bgMusic).volume = 0.5f;
        bgMusic.AddComponent<bgmusic>();
        bgMusic.AddComponent<CheckAudioStatus>();
        Obj("CFXSmokePuffs").AddComponent<ParticleSystem>();

        // The characters, switched on by LevelManager.
        PlayableCharacter[] characters = { Character("Chintu"), Character("Chintu_Green"), Character("Chintu_Red") };

        // The road: two pieces of 40 that loop.
        for (int i = 0; i < 2; i++)
        {
            // The two pieces start at x 0 and x 40, so together they cover 80 units.
            GameObject road = Obj("Road" + (i + 1), null, i * 40f, 0f, "Ground");
            // The 2-unit-high box is shifted down 4, so its centre is at y -4 and its top at y -3,
            // where the road's surface lies.
            Box(road, 40f, 2f, false).offset = new Vector2(0f, -4f);
            road.AddComponent<CreateRoad>();
            road.AddComponent<MoveForward>();
        }

        // UI.
        GameObject canvas = Obj("Canvas");
        GUIManager gui = canvas.AddComponent<GUIManager>();
        // The pause and game-over screens start hidden; the score labels are children of the
        // game-over screen, so they show only with it.
        gui.PauseScreen = Obj("PauseScreen", canvas.transform, 0f, 0f, "Untagged", false);
        gui.GameOverScreen = Obj("GameOverScreen", canvas.transform, 0f, 0f, "Untagged", false);
        Label("GameOverScreenText", gui.GameOverScreen.transform);
        gui.ScoreText = Label("ScoreText", gui.GameOverScreen.transform);
        gui.HighScoreText = Label("HighScoreText", gui.GameOverScreen.transform);
        gui.CurrentCoinsText = Label("CurrentCoinsText", gui.GameOverScreen.transform);
        gui.TotalCoinsText = Label("TotalCoinsText", gui.GameOverScreen.transform);
        gui.PointsText = Label("PointsText", canvas.transform, "0");
        Label("CoinText", canvas.transform, "0");
        Label("FPS", canvas.transform).gameObject.AddComponent<FrameRate>();
        Obj("JumpButton", canvas.transform).AddComponent<JumpOnClick>();
        Obj("MenuButton", canvas.transform).AddComponent<SceneSwitch>();
        Anim(Obj("PowerUpPanel"), "NoPowerUp");
        CanvasGroup skip = Obj("SkipVideoBtn").AddComponent<CanvasGroup>();
        // Alpha 0 with interactable and blocksRaycasts off leaves the skip button invisible and
        // unclickable.
        skip.alpha = 0f;
        skip.interactable = false;
        skip.blocksRaycasts = false;

        // The video player and its texts in both languages.
        GameObject videoPlayer = Obj("VideoPlayer", null, 0f, 0f, "Untagged", false);
        videoPlayer.AddComponent<MediaPlayerCtrl>();
        GameObject videoTexts = Obj("VideoTextManager");
        GameObject[] videoGraphics = new GameObject[16];
        string[] videos = { "AuntyChintu", "Cartman", "MadDog", "KidnapperBalloon", "KidnapperLollipop", "Monkey", "Pothole", "RoadBlocker" };
        // Each video has two labels, Hindi at the even index and English at the odd one: i 5 gives
        // videos[2] with English, "MadDogEnglish".
        for (int i = 0; i < 16; i++)
            videoGraphics[i] = Label(videos[i / 2] + (i % 2 == 0 ? "Hindi" : "English"), videoTexts.transform, videos[i / 2] + (i % 2 == 0 ? " (हिंदी)" : " (English)")).gameObject;
        videoTexts.AddComponent<VideoTextManager>().VideoTextgraphics = videoGraphics;

        GameObject weather = Obj("Weather");
        weather.AddComponent<WeatherEffects>().weathertype = Children(weather.transform, "Rain", "Snow");

        GameObject[] layers = { Obj("BGLayer1"), Obj("BGLayer2") };
        // The two layers scroll at different speeds, the second faster.
        layers[0].AddComponent<ParallaxOffset>().Speed = 0.002f;
        layers[1].AddComponent<ParallaxOffset>().Speed = 0.005f;

        // Spawners.
        GameObject spawner = Obj("SpawnerManager");
        ObjectPooling bg = Pool("BGElements_ObjectPool", spawner.transform, level.transform, ObjectPooling.objectpool.background, new Vector2(2f, 6f), 3);
        GameObject bgPool = bg.gameObject;
        // Three buildings at y 3, brought in every 2 to 6 seconds.
        for (int i = 0; i < 3; i++) bg.spawnedobjects[i] = Pooled("Building" + (i + 1), bgPool.transform, "Environment", 3f, 4f, 4f);

        ObjectPooling coins = Pool("Collectables_ObjectPool", spawner.transform, level.transform, ObjectPooling.objectpool.collectables, new Vector2(3f, 5f), 4);
        GameObject coinPool = coins.gameObject;
        // Even rows put their coins low at y -2 and odd rows put them high at y 0.5.
        for (int i = 0; i < 4; i++)
        {
            coins.spawnedobjects[i] = Pooled("CoinRow" + (i + 1), coinPool.transform, "Collectables", 0f, 6f, 1f);
            Coins(coins.spawnedobjects[i].transform, 5, i % 2 == 0 ? -2f : 0.5f);
        }

        ObjectPooling special = Pool("SpecialPowerUps_ObjectPool", spawner.transform, level.transform, ObjectPooling.objectpool.specialpowerups, new Vector2(25f, 30f), 4);
        GameObject specialPool = special.gameObject;
        string[] specials = { "Skateboard", "Shield", "Jetpack", "Specs" };
        for (int i = 0; i < 4; i++)
        {
            special.spawnedobjects[i] = Pooled(specials[i] + "PowerUp", specialPool.transform, "SpecialPowerUps", 0f, 1f, 1f);
            // Each pickup is tagged with its own name and sits in a slot 2 below its row.
            GameObject pickup = Obj(specials[i], Obj("PowerUpSlot", special.spawnedobjects[i].transform, 0f, -2f).transform, 0f, 0f, specials[i]);
            Anim(pickup, "PowerUpIdle");
            Box(pickup, 0.8f, 0.8f);
            Obj("Trail", pickup.transform).AddComponent<TrailRenderer>();
        }

        GameObject enemyPool = Obj("Enemy_ObjectPool", spawner.transform, SpawnX, 0f);
        EnemyPooling enemies = enemyPool.AddComponent<EnemyPooling>();
        enemies.ParentTrasform = level.transform;
        // Low enemies are made with false and sit on the road; Monkey and KidnapperBalloon are
        // made with true and sit higher.
        enemies.EasyEnemyPool = new[] { Enemy("MadDog", enemyPool.transform, false), Enemy("Pothole", enemyPool.transform, false) };
        enemies.MedEnemyPool = new[] { Enemy("CartMan", enemyPool.transform, false), Enemy("RoadBlocker", enemyPool.transform, false), Enemy("AuntyTrash", enemyPool.transform, false) };
        enemies.HardEnemyPool = new[] { Enemy("Monkey", enemyPool.transform, true), Enemy("KidnapperBalloon", enemyPool.transform, true), Enemy("KidnapperLollipop", enemyPool.transform, false) };
        // The danger indicator starts in its "NoAlert" state.
        enemies.DangerIndicator = Obj("DangerIndicator");
        Anim(enemies.DangerIndicator, "NoAlert");

        GameObject powerUpPool = Obj("PowerUpCollectables_ObjectPool", spawner.transform, SpawnX, 0f);
        PowerUpPooling powerUps = powerUpPool.AddComponent<PowerUpPooling>();
        powerUps.ParentTrasform = level.transform;
        powerUps.spawntimerange = new Vector2(20f, 30f);
        foreach (string kind in new[] { "Multiplier", "Magnet" })
        {
            GameObject group = Pooled(kind + "Row", powerUpPool.transform, "PowerUpCollectables", 0f, 6f, 1f);
            Coins(group.transform, 3, -2f);
            // Three coins at x 0, 1.2 and 2.4 come first, then the pickup at x 4, on the same y -2
            // line.
            GameObject pickup = Obj(kind, Obj("PowerUpSlot", group.transform, 4f, -2f).transform, 0f, 0f, kind);
            Anim(pickup, "PowerUpIdle");
            Box(pickup, 0.8f, 0.8f);
            powerUps.powerupcollectablelist.Add(group);
        }

        GameObject skyPool = Obj("SkyCollectables_ObjectPool", spawner.transform, SpawnX, 0f);
        SkyCollectablesPooling sky = skyPool.AddComponent<SkyCollectablesPooling>();
        sky.ParentTrasform = level.transform;
        sky.spawntimerange = new Vector2(1f, 2f);
        // The tutorial text is created and then hidden, leaving it for the pooling script to show.
        sky.SkyTutorialCanvas = Label("SkyTutorialCanvas", null, "HOLD TO FLY HIGHER").gameObject;
        sky.SkyTutorialCanvas.SetActive(false);
        sky.skycollectablecoinlist = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject group = Pooled("SkyCoins" + (i + 1), skyPool.transform, "SkyCollectables", 0f, 6f, 1f);
            // Sky coins sit at y 3.5, above the ground rows.
            Coins(group.transform, 5, 3.5f);
            sky.skycollectablecoinlist.Add(group);
        }

        GameObject obstacles = Obj("ObstacleCreator", spawner.transform, SpawnX, -2.5f);
        // A 2 by 10 trigger at y -2.5 spans the road's height at the spawn point.
        Box(obstacles, 2f, 10f);
        ObstacleCreator creator = obstacles.AddComponent<ObstacleCreator>();
        creator.ParentTrasform = level.transform;
        creator.spawntimerange = new Vector2(2f, 4f);
        // These two spawns are made with no parent; the RoadBlocker here is separate from the one
        // in the enemy pool.
        creator.Obstacles = new[] { new Spawn { spawnObject = Pit() }, new Spawn { spawnObject = Enemy("RoadBlocker", null, false).AsPrefab() } };
        // Unlike pooled items, whose pool turns movement on, these objects move as soon as they
        // exist.
        foreach (Spawn s in creator.Obstacles) s.spawnObject.GetComponent<MoveForward>().enabled = true;

        GameObject randoms = Obj("CreateRandomObjects", spawner.transform, SpawnX, 0f);
        CreateRandomObjects random = randoms.AddComponent<CreateRandomObjects>();
        random.ParentTrasform = level.transform;
        random.spawntimerange = new Vector2(4f, 8f);
        random.Obstacles = new Spawn[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject row = Pooled("CoinArc" + (i + 1), null, "Collectables", 0f, 6f, 1f).AsPrefab();
            // As with the obstacles, the copies move from the start.
            row.GetComponent<MoveForward>().enabled = true;
            // The first arc is low at y -2 and the second high at y 0.5, four coins each.
            Coins(row.transform, 4, i == 0 ? -2f : 0.5f);
            // These coins are copies of their own: the collected clip removes them.
            foreach (Animator coin in row.GetComponentsInChildren<Animator>())
            {
                coin.gameObject.AddComponent<destroycoin>();
                coin.SetEvents("CoinCollected01", 0f, "DestroyCoin");
            }
            random.Obstacles[i] = new Spawn { spawnObject = row };
        }

        // The coin bag that CoinBagLogic brings at 100, 200, 400... points.
        GameObject rewardPool = Obj("RewardPool", null, SpawnX, 0f);
        GameObject coinBag = Pooled("CoinBagReward", rewardPool.transform, "Reward", 0f, 1f, 1f);
        // The bag sits 2 below its reward object, on the coins' low line.
        GameObject bag = Obj("CoinBag", coinBag.transform, 0f, -2f, "CoinBag");
        Anim(bag, "CoinBagIdle");
        Box(bag, 1f, 1f);
        CoinBagLogic bagLogic = Obj("CoinBagLogic").AddComponent<CoinBagLogic>();
        // CoinBagLogic gets the reward object, the Level parent and a milestone label on the
        // canvas.
        bagLogic.CoinBag = coinBag;
        bagLogic.ParentTrasform = level.transform;
        bagLogic.MilestoneText = Label("MilestoneText", canvas.transform);

        // The reset zone and the parents it returns things to.
        GameObject reset = Obj("ResetZone", null, -15f, 0f);
        // A 2 by 20 trigger at x -15 catches anything that passes, high or low.
        Box(reset, 2f, 20f);
        // These are the seven parents of pooled items, and the zone is given them all.
        reset.AddComponent<ResetPooledObject>().pooledobjectparent = new[] { bgPool, coinPool, enemyPool, powerUpPool, specialPool, rewardPool, skyPool };

        // The first-run tutorial: its coins, then its obstacle. They start nearer than the spawners,
        // so that the first obstacle, due two seconds after the start, comes after them.
        GameObject instructions = Obj("GameInstructionManager");
        GameInstructionManager tutorial = instructions.AddComponent<GameInstructionManager>();
        instructions.AddComponent<SwipeManager>();
        // Tutorial coins start at x 12 and their first slot at local x 2, so the coins lie at
        // world x 14 to 17.6, before SpawnX.
        tutorial.coinpool = Obj("TutorialCoins", null, 12f, 0f, "Untagged", false);
        tutorial.coinpool.AddComponent<MoveForward>();
        Coins(tutorial.coinpool.transform, 4, -2f, 2f);
        // The tutorial obstacle is tagged "KidnapperBalloon" and also starts at x 12, hidden until
        // the tutorial shows it.
        tutorial.roadobstacle = Obj("TutorialObstacle", null, 12f, 0f, "KidnapperBalloon", false);
        Box(tutorial.roadobstacle, 1.5f, 1.5f);
        tutorial.roadobstacle.AddComponent<MoveForward>();
        Anim(tutorial.roadobstacle, "KidnapperWithBalloon");
        tutorial.gamehelpscreen = Obj("GameHelpScreen", null, 0f, 0f, "Untagged", false);
        Anim(Obj("GameHelpAnimation", tutorial.gamehelpscreen.transform), "GameHelpIdle");
        // Only the background, coin and special power-up pools are handed to the tutorial.
        tutorial.spawnpools = new[] { bgPool, coinPool, specialPool };

        // The power-upgrade tutorial: a coin bag of 1500 coins, then the skateboard purchase.
        GameObject upgradeTutorialObject = Obj("PowerUpgradeTutorial");
        PowerUpgradeTutorial upgradeTutorial = upgradeTutorialObject.AddComponent<PowerUpgradeTutorial>();
        // The reward elements start hidden at the spawn point and move once they are shown.
        GameObject rewardElements = Obj("CoinBagRewardElements", null, SpawnX, 0f, "Untagged", false);
        rewardElements.AddComponent<MoveForward>();
        GameObject tutorialBag = Obj("TutorialCoinBag", rewardElements.transform, 0f, -2f, "CoinBag");
        Anim(tutorialBag, "CoinBagIdle");
        Box(tutorialBag, 1f, 1f);
        // The label shows the 1500 coins that the tutorial bag gives.
        Label("RewardText", rewardElements.transform, "1500");
        GameObject purchase = Obj("PurchasePanel", rewardElements.transform);
        Anim(Obj("PurchaseAnimation", purchase.transform), "PowerUpgradeIdle");
        upgradeTutorial.CoinBagRewardElements = rewardElements;
        upgradeTutorial.LevelTransform = level.transform;
        upgradeTutorial.SpecialPowerUpPool = specialPool;
        // This copy of UpgradePowerUps uses the same prices as the main menu's.
        Obj("UpgradePowerUps").AddComponent<UpgradePowerUps>().StepPrices = new[] { 1500, 3000, 6000 };

        // The game's managers.
        GameObject managerObject = Obj("GameManager");
        GameManager manager = managerObject.AddComponent<GameManager>();
        // A time scale of 1 runs the game at normal speed.
        manager.TimeScale = 1f;
        manager.parallaxelements = layers;
        manager.UICanvas = canvas;
        manager.weather = weather;
        manager.GameOverVideoPlayer = videoPlayer;
        manager.VideoTextGraphicsManager = videoTexts;
        // The manager gets the coin bag logic's object, not the component.
        manager.coinbaglogic = bagLogic.gameObject;
        GameObject levelManagerObject = Obj("LevelManager");
        LevelManager levelManager = levelManagerObject.AddComponent<LevelManager>();
        // LevelManager gets the three characters in the order Chintu, Chintu_Green, Chintu_Red.
        levelManager.PlayableCharacters = characters;
        levelManager.InitialSpeed = 10f;
        // The run starts at speed 10, and 0.25 is set as the acceleration.
        levelManager.SpeedAcceleration = 0.25f;
        levelManagerObject.AddComponent<LevelSelector>();
        Obj("GameLogicController").AddComponent<GameLogicController>();

        // Effects and scenery.
        Anim(Obj("trash"), "TrashIdle");
        Anim(Obj("Chintu_AuntyCollision"), "Chintu_Idle");
        Obj("ImpactEffects").AddComponent<ImpactEffects>();
        GameObject billboard = Obj("Billboard", level.transform, 8f, 2f);
        billboard.AddComponent<SpriteRenderer>();
        billboard.AddComponent<ApplyBillboardTexture>();
        // The billboard is a child of Level at (8, 2), and 0.5 is set as its snap height.
        billboard.AddComponent<SnapToPosition>().newheightpos = 0.5f;
    }

    /// <summary>
    /// A character: the sprite two levels down with its animator, animation events and dust; the
    /// power-up graphics and effects; a body that falls onto the road.
    /// </summary>
    static PlayableCharacter Character(string name)
    {
        // Each character starts hidden at x -4, y -1.6 with the Player tag, waiting for
        // LevelManager to switch one on.
        GameObject root = Obj(name, null, -4f, -1.6f, "Player", false);
        GameObject body = Obj("Body", root.transform);
        GameObject sprite = Obj("Sprite", body.transform);
        sprite.AddComponent<SpriteRenderer>();
        Animator animator = Anim(sprite, "chintu_run");
        // In each low state, the event at time 0 switches to the circle collider and the event at
        // 0.75 calls EnableRunning.
        foreach (string low in new[] { "chintu_sliding", "Chintu_Scooterslide", "chintu_Roll" })
        {
            animator.SetEvents(low, 0f, "SwitchToCircleColldier");
            animator.SetEvents(low, 0.75f, "EnableRunning");
        }
        // Every running state switches back to the capsule collider at its start.
        foreach (string run in new[] { "chintu_run", "chintu_run_powerup", "chintu_run_skateboard", "Chintu_Rollingshoes", "Chintu_Scooter" })
            animator.SetEvents(run, 0f, "SwitchToCapsuleColldier");
        GameObject dust = Obj("Dust", sprite.transform);
        dust.AddComponent<ParticleSystem>().Play();
        // The dust is a child of the sprite, and the sprite's SwitchColliders gets it.
        sprite.AddComponent<SwitchColliders>().DustParticle = dust;

        GameObject effects = Obj("Effects", root.transform);
        GameObject[] powerUpEffects = new GameObject[4];
        string[] effectNames = { "ShieldEffect1", "ShieldEffect2", "ShieldEffect3", "SkateboardEffect" };
        for (int i = 0; i < 4; i++)
        {
            powerUpEffects[i] = Obj(effectNames[i], effects.transform);
            // All four effects start with their renderers off.
            powerUpEffects[i].AddComponent<SpriteRenderer>().enabled = false;
        }
        GameObject multiplierEffect = Obj("MultiplierEffect", effects.transform);
        multiplierEffect.AddComponent<SpriteRenderer>().enabled = false;
        Anim(Obj("MultiplierEffectAnimation", multiplierEffect.transform), "MultiplierIdle");

        CollisionEvents collisions = root.AddComponent<CollisionEvents>();
        collisions.PowerUpEffect = powerUpEffects;
        collisions.MainPowerUpEffect = new[] { multiplierEffect };
        SwitchPowerUpGraphics graphics = root.AddComponent<SwitchPowerUpGraphics>();
        // Fourteen graphics and five main graphics, each an empty child of the root.
        graphics.powerupgraphics = new GameObject[14];
        for (int i = 0; i < 14; i++) graphics.powerupgraphics[i] = Obj("PowerUpGraphic" + i, root.transform);
        graphics.mainpowerupgraphics = new GameObject[5];
        for (int i = 0; i < 5; i++) graphics.mainpowerupgraphics[i] = Obj("MainPowerUpGraphic" + i, root.transform);

        PlayableCharacter character = root.AddComponent<PlayableCharacter>();
        root.AddComponent<Jumper>();
        root.AddComponent<CharacterReborn>();
        // A gravity scale of 8 makes the character fall to the road quickly.
        root.AddComponent<Rigidbody2D>().gravityScale = 8f;
        CapsuleCollider2D capsule = root.AddComponent<CapsuleCollider2D>();
        // The capsule is 1 wide and 2.74 high, raised by 0.05.
        capsule.size = new Vector2(1f, 2.74f);
        capsule.offset = new Vector2(0f, 0.05f);
        return character;
    }

    /// <summary>
    /// An obstacle with the children the scripts index: low ones are jumped over, high ones
    /// (low == false) are slid under.
    /// </summary>
    static GameObject Enemy(string tag, Transform parent, bool high)
    {
        // With true the enemy sits at y 0 with a 1.5 by 1.5 box; with false it sits at y -2.5 with
        // a 1.5 by 1 box.
        GameObject enemy = Pooled(tag, parent, tag, high ? 0f : -2.5f, 1.5f, high ? 1.5f : 1f);
        // Three children Part0, Part1 and Part2 are always created, so code that looks them up by
        // position finds them.
        GameObject first = Obj("Part0", enemy.transform);
        Obj("Part1", enemy.transform);
        GameObject third = Obj("Part2", enemy.transform);
        switch (tag)
        {
            case "CartMan":
            case "AuntyTrash":
                // CartMan gets a Cart and a Chintu under Part0; AuntyTrash gets a House and an
                // Aunty there.
                Obj(tag == "CartMan" ? "Cart" : "House", first.transform);
                GameObject actor = Obj(tag == "CartMan" ? "Chintu" : "Aunty", first.transform);
                Anim(actor, tag == "CartMan" ? "Chintu_Idle" : "idleaunty");
                if (tag == "AuntyTrash")
                {
                    // Only the aunty gets six pieces and an animated trash child.
                    for (int i = 0; i < 6; i++) Obj("Piece" + i, actor.transform);
                    Anim(Obj("Trash", actor.transform), "TrashIdle");
                }
                break;
            case "RoadBlocker":
                // RoadBlocker puts its animated figure under the third part, Part2.
                Anim(Obj("Chintu", third.transform), "Chintu_Idle");
                break;
            default:
                // The other tags animate Part0 itself; Pothole matches none of the named tags, so
                // it gets "Chintu_Idle".
                Anim(first, tag == "MadDog" ? "DogIdle" : tag == "Monkey" ? "MonkeySwing" : tag == "KidnapperBalloon" ? "KidnapperWithBalloon" : tag == "KidnapperLollipop" ? "KidnapperWithLollipop" : "Chintu_Idle");
                // GetChild(1) is Part1, so the pothole's figure sits on the middle part.
                if (tag == "Pothole") Anim(Obj("Chintu", enemy.transform.GetChild(1)), "Chintu_Idle");
                break;
        }
        return enemy;
    }

    static GameObject Pit()
    {
        GameObject pit = Pooled("Pit", null, "Pit", -2.5f, 1.5f, 1f).AsPrefab();
        // The pit's figure is a child of the pit itself and plays "Chintu_Idle".
        Anim(Obj("PickMan", pit.transform), "Chintu_Idle");
        return pit;
    }
}
