/*
 * Drives the game end to end with one test per job. Each test loads a scene through Run,
 * optionally with saved preferences given as name–value pairs. It then feeds input through
 * Commands taps, swipes and holds, and advances simulated time with Run.Wait, Run.Until and
 * Engine.Step. Finally it checks the game singletons, PlayerPrefs, on-screen texts and the
 * recorded Play Games achievements and scores. Most runs set Run.Shielded right after loading,
 * while Job07 leaves it unset and waits for the run to end; static fields such as
 * SelectCharacter.i keep their value between tests, so they are set before a scene starts.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GooglePlayGames;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One short test for each job of the guide, through the player's scenes and commands.</summary>
public class JobTests
{
    [Fact]
    public void Job01_RunAndScore()
    {
        // After six simulated seconds the level must be faster than at the start. The score must
        // follow distance at one point per 50 units: with 130 units travelled, points is 2 and
        // GameManager.Points may be 1 or 2, because the range allows one point of lag. The label
        // must show the whole-number score.
        Run.Game();
        Run.Shielded = true;
        float startSpeed = LevelManager.Instance.CurrentSpeed;
        Run.Wait(6f);
        Assert.True(LevelManager.Instance.CurrentSpeed > startSpeed);
        int points = (int)(LevelManager.Instance.DistanceTraveled / 50f);
        Assert.True(points >= 1);
        Assert.InRange(GameManager.Instance.Points, points - 1, points);
        Assert.Equal(((int)GameManager.Instance.Points).ToString(), Run.Text("PointsText"));

        // Adding 500 points must set the Run500 flag and report achievement 01 as fully unlocked,
        // at 100.0.
        GameManager.Instance.AddPoints(500);
        Assert.Equal(1, PlayerPrefs.GetInt("Run500"));
        Assert.Equal(100.0, PlayGamesPlatform.Instance.achievements["ACHIEVEMENT_ID_01"]);
    }

    [Fact]
    public void Job02_JumpAndDescend()
    {
        Run.Game();
        Run.Shielded = true;
        Run.Wait(0.5f);
        // The capsule height shows the slide state. It is 2.74 while running or jumping and 1.06
        // while sliding, and it must go back to 2.74 whenever the pose returns to chintu_run.
        CapsuleCollider2D hitbox = Run.Player.GetComponent<CapsuleCollider2D>();

        // A 300-unit upward swipe starts a jump with its own pose and sound, and landing must
        // bring back RUNNING within two seconds.
        Commands.Swipe(300f);
        Assert.Equal(PlayerState.JUMPING, Jumper.State);
        Assert.Equal("chintu_Jump", Run.Pose);
        Assert.Equal("sfx0", Run.Sound);
        Assert.True(Run.Until(() => Jumper.State == PlayerState.RUNNING, 2f));
        Assert.Equal("chintu_run", Run.Pose);
        Assert.Equal(2.74f, hitbox.size.y);

        // A downward swipe on the ground slides rather than rolls, and the slide must end in
        // running within a second.
        Commands.Swipe(-300f);
        Assert.Equal(PlayerState.SLIDING, Jumper.State);
        Assert.Equal("chintu_sliding", Run.Pose);
        Assert.Equal("sfx8", Run.Sound);
        Assert.Equal(1.06f, hitbox.size.y);
        Assert.True(Run.Until(() => Run.Pose == "chintu_run", 1f));
        Assert.Equal(PlayerState.RUNNING, Jumper.State);
        Assert.Equal(2.74f, hitbox.size.y);

        // A jump followed by a descend tap 0.1 seconds later, while in the air, gives ROLLING with
        // its own pose and sound. The roll must reach the ground and then return to the run pose,
        // with each step allowed one second.
        Commands.Tap("JumpButton", "JumpNow", null);
        Run.Wait(0.1f);
        Commands.Tap("JumpButton", "DescentNow", null);
        Run.Wait(0.05f);
        Assert.Equal(PlayerState.ROLLING, Jumper.State);
        Assert.Equal("chintu_Roll", Run.Pose);
        Assert.Equal("sfx12", Run.Sound);
        Assert.True(Run.Until(() => PlayableCharacter.pcinstance.IsTouchingGround, 1f));
        Assert.True(Run.Until(() => Run.Pose == "chintu_run", 1f));
        Assert.Equal(2.74f, hitbox.size.y);
    }

    [Fact]
    public void Job03_Coins()
    {
        // Starting with 99999 saved coins, the first coin picked up must set the
        // Collect100000Coins flag and send achievement 11. The coin label must show the run's own
        // count.
        Run.Game(("finaltotalcoins", 99999));
        Run.Shielded = true;
        Assert.True(Run.Until(() => GameLogicController.Coin > 0, 20f));
        Assert.Equal(GameLogicController.Coin.ToString(), Run.Text("CoinText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Collect100000Coins"));
        Assert.True(PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_11"));
    }

    [Fact]
    public void Job04_CoinBags()
    {
        Run.Game();
        Run.Shielded = true;
        // The milestone label stays empty until the first bag threshold, and 200 seconds leaves
        // time to reach it. Once it shows 100, the bag's Animator must reach CoinBagCollect and
        // add at least 50 coins to the run's total.
        Assert.True(Run.Until(() => Run.Text("MilestoneText") != "", 200f));
        Assert.Equal("100", Run.Text("MilestoneText"));
        int before = GameLogicController.Coin;
        Animator bag = GameObject.Find("CoinBag").GetComponent<Animator>();
        Assert.True(Run.Until(() => bag.state == "CoinBagCollect", 10f));
        Assert.True(GameLogicController.Coin >= before + 50);
    }

    [Fact]
    public void Job05_PowerUpFromItsCoinRow()
    {
        Run.Game();
        Run.Shielded = true;
        // Calling powerUpCollectablesAppear directly sends a pickup row at once. Either main power
        // may be drawn, so the check branches: a multiplier runs its panel at 2.4 and turns one
        // coin into before + 2, while a magnet sets IsMagnetPowerActive. In both cases the power
        // must clear to None within 11 seconds.
        Run.Find<PowerUpPooling>("PowerUpCollectables_ObjectPool").powerUpCollectablesAppear();
        Assert.True(Run.Until(() => GameLogicController.instance.mainpowerup != GameLogicController.MainPowerUp.None, 5f));
        Assert.Equal("sfx13", Run.Sound);
        if (GameLogicController.instance.mainpowerup == GameLogicController.MainPowerUp.Multiplier)
        {
            Assert.Equal(2.4f, Run.Find<Animator>("PowerUpPanel").speed);
            int before = GameLogicController.Coin;
            Run.Touch(GameObject.FindGameObjectsWithTag("Coin").First(c => c.name == "Coin"));
            Assert.Equal(before + 2, GameLogicController.Coin);
        }
        else
        {
            Assert.True(GameLogicController.instance.IsMagnetPowerActive);
        }
        Assert.True(Run.Until(() => GameLogicController.instance.mainpowerup == GameLogicController.MainPowerUp.None, 11f));
    }

    [Fact]
    public void Job06_SpawningAndRecycling()
    {
        Run.Game();
        Run.Shielded = true;
        // The first pooled coin row is tracked through its parent. It leaves the pool when spawned
        // and moves, then comes back stopped at x = 20, ready for reuse.
        GameObject row = Run.Find<ObjectPooling>("Collectables_ObjectPool").spawnedobjects[0];
        Transform coinPool = row.transform.parent;
        Assert.True(Run.Until(() => row.transform.parent != coinPool, 40f));
        Assert.True(row.GetComponent<MoveForward>().enabled);
        Assert.True(Run.Until(() => row.transform.parent == coinPool, 10f));
        Assert.False(row.GetComponent<MoveForward>().enabled);
        Assert.Equal(20f, row.transform.position.x);

        // While the speed is still low, only easy enemies may move. Pits and road blockers are
        // instantiated copies, so their names end in (Clone).
        EnemyPooling enemies = Run.Find<EnemyPooling>("Enemy_ObjectPool");
        Assert.True(Run.Until(() => enemies.EasyEnemyPool.Any(e => e.GetComponent<MoveForward>().enabled), 40f));
        Assert.DoesNotContain(enemies.MedEnemyPool.Concat(enemies.HardEnemyPool), e => e.GetComponent<MoveForward>().enabled);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Pit").Concat(GameObject.FindGameObjectsWithTag("RoadBlocker")).Select(o => o.name), n => n.EndsWith("(Clone)"));
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<PoolObject>(), p => p.name.StartsWith("CoinArc"));
        // A drawn repeat is destroyed, not left hidden on the level.
        Transform level = GameObject.Find("Level").transform;
        Assert.DoesNotContain(Enumerable.Range(0, level.childCount).Select(level.GetChild), c => !c.gameObject.activeSelf);
        // Building pieces must be moving, and every road piece must stay within 40 units of the
        // origin on either side.
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<PoolObject>(), p => p.name.StartsWith("Building") && p.GetComponent<MoveForward>().enabled);
        foreach (CreateRoad road in UnityEngine.Object.FindObjectsOfType<CreateRoad>()) Assert.InRange(road.transform.position.x, -40f, 40f);
    }

    [Fact]
    public void Job07_HitAndGameOver()
    {
        // Shielded stays unset here, and the Hindi font is saved; the test waits up to 60 seconds
        // for a hit to end the run. The final points must be stored as totalpoints, as the high
        // score and as the leaderboard score, and the player object must be gone.
        Run.Game(("font", "hindi"));
        Assert.True(Run.Until(() => GameManager.Instance.Status == GameManager.GameStatus.GameOver, 60f));
        int points = (int)GameManager.Instance.Points;
        Assert.True(PlayableCharacter.pcinstance == null);
        Assert.Equal(points, PlayerPrefs.GetInt("totalpoints"));
        Assert.Equal(points, PlayerPrefs.GetFloat("highscore"));
        Assert.Equal(points, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID"]);

        // After 2.1 seconds the obstacle video plays with its skip button fully shown. The caption
        // at index ObstacleVideoIndex * 2 must be active: for index 3 that is entry 6.
        Run.Wait(2.1f);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Run.Find<MediaPlayerCtrl>("VideoPlayer").GetCurrentState());
        Assert.Equal(1f, Run.Find<CanvasGroup>("SkipVideoBtn").alpha);
        int video = PlayerPrefs.GetInt("ObstacleVideoIndex");
        Assert.True(Run.Find<VideoTextManager>("VideoTextManager").VideoTextgraphics[video * 2].activeSelf);

        // Finishing the video writes the two-line score text and removes the video player.
        Commands.Tap("GameManager", "finishgamevideo", null);
        Assert.Equal("GAME OVER\nYOUR SCORE : " + points, Run.Text("GameOverScreenText"));
        Assert.Null(GameObject.Find("VideoPlayer"));
    }

    [Fact]
    public void Job08_PauseAndResume()
    {
        Run.Game();
        Run.Shielded = true;
        Run.Wait(0.5f);
        // Pausing sets timeScale to 0, lowers the music to 0.3 and mutes other sounds. Unpausing
        // restores the values 1, 0.5 and 1.
        Commands.Tap("GameManager", "Pause", null);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameManager.GameStatus.Paused, GameManager.Instance.Status);
        Assert.NotNull(GameObject.Find("PauseScreen"));
        Assert.Equal(0.3f, Run.Find<AudioSource>("BGMusic").volume);
        Assert.Equal(0f, Run.Find<AudioSource>("OtherSounds").volume);

        Commands.Tap("GameManager", "UnPause", null);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameManager.GameStatus.GameInProgress, GameManager.Instance.Status);
        Assert.Equal(0.5f, Run.Find<AudioSource>("BGMusic").volume);
        Assert.Equal(1f, Run.Find<AudioSource>("OtherSounds").volume);

        // Unlike the button pair, the pause and resume commands are expected to leave the game
        // Paused.
        Commands.Run("pause");
        Commands.Run("resume");
        Assert.Equal(GameManager.GameStatus.Paused, GameManager.Instance.Status);
    }

    [Fact]
    public void Job09_FirstRunTutorial()
    {
        // Starting from MainMenu with no saved GameInstructions enters the first-run tutorial at
        // speed 0 with the swipe-up hint. Each correct swipe resumes play, and the swipe-down hint
        // follows within five seconds. After that swipe, GameInstructions is saved as 1 and the
        // coin pool is enabled.
        Run.Start("MainMenu");
        Commands.Tap("PlayButton", "LoadScene", "Game");
        Run.Wait(3f);
        Assert.Equal(GameManager.GameStatus.Tutorial, GameManager.Instance.Status);
        Assert.Equal(0f, LevelManager.Instance.CurrentSpeed);
        Assert.Equal("GameHelp_SwipeUp", Run.Find<Animator>("GameHelpAnimation").state);

        Commands.Swipe(300f);
        Assert.Equal(GameManager.GameStatus.GameInProgress, GameManager.Instance.Status);
        Assert.True(Run.Until(() => GameManager.Instance.Status == GameManager.GameStatus.Tutorial, 5f));
        Assert.Equal("GameHelp_SwipeDown", Run.Find<Animator>("GameHelpAnimation").state);

        Commands.Swipe(-300f);
        Assert.Equal(GameManager.GameStatus.GameInProgress, GameManager.Instance.Status);
        Assert.Equal(1f, PlayerPrefs.GetFloat("GameInstructions"));
        Assert.True(Run.Find<ObjectPooling>("Collectables_ObjectPool").enabled);
    }

    [Fact]
    public void Job10_PowerUpgradeTutorial()
    {
        // With PowerUpgradeInstruction at 0, the run stops for the upgrade tutorial: a bag sets
        // the coins to 1500 and the purchase animation plays. Upgrading power 2 spends all 1500
        // coins, brings the speed back to at least its initial value and sends achievement 06. The
        // first special pickup must then start moving within a second.
        Run.Game(("PowerUpgradeInstruction", 0));
        Run.Shielded = true;
        Assert.True(Run.Until(() => GameManager.Instance.Status == GameManager.GameStatus.Tutorial, 120f));
        Assert.Equal(1500, PlayerPrefs.GetInt("finaltotalcoins"));
        Assert.Equal(0f, LevelManager.Instance.CurrentSpeed);
        Assert.Equal("CoinBagReward", Run.Find<Animator>("PurchaseAnimation").state);

        Commands.Tap("UpgradePowerUps", "UpgradePower", "2");
        Assert.Equal(GameManager.GameStatus.GameInProgress, GameManager.Instance.Status);
        Assert.True(LevelManager.Instance.CurrentSpeed >= LevelManager.Instance.InitialSpeed);
        Assert.Equal(1, UpgradePowerUps.powerupstep2);
        Assert.Equal(0, PlayerPrefs.GetInt("finaltotalcoins"));
        Assert.True(PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_06"));
        GameObject skateboard = Run.Find<ObjectPooling>("SpecialPowerUps_ObjectPool").spawnedobjects[0];
        Assert.True(Run.Until(() => skateboard.GetComponent<MoveForward>().enabled, 1f));

        // The run's end adds this run's coins to what the purchase left, not to the bag's 1500.
        LevelManager.Instance.KillCharacter(PlayableCharacter.pcinstance);
        Assert.Equal(GameLogicController.Coin, PlayerPrefs.GetInt("finaltotalcoins"));

        // A board bought before the bag is listed once, so the next special draw ends (it looped
        // on the same name for ever).
        Run.Game(("PowerUpgradeInstruction", 0), ("poweruppurchased2", 1), ("powerupstep2", 1));
        Run.Shielded = true;
        Assert.True(Run.Until(() => GameManager.Instance.Status == GameManager.GameStatus.Tutorial, 120f));
        Commands.Tap("UpgradePowerUps", "UpgradePower", "3");
        // Waiting 35 simulated seconds on a worker task must finish within 30 real seconds, so a
        // special draw that never ends fails here instead of blocking the test.
        Assert.True(System.Threading.Tasks.Task.Run(() => Run.Wait(35f)).Wait(TimeSpan.FromSeconds(30)));
    }

    [Fact]
    public void Job11_SkyCoinTutorial()
    {
        // With jetpack power 4 already bought, Startspecialpowerup(0.1f) brings the jetpack almost
        // at once. The first flight stops time for the sky tutorial. Holding resumes time, saves
        // Skycollectabletutorial, hides the canvas and keeps the player at a height of 2.5 or
        // more.
        Run.Game(("poweruppurchased4", 1), ("powerupstep4", 1), ("poweruptime4", 4f));
        Run.Shielded = true;
        Run.Find<ObjectPooling>("SpecialPowerUps_ObjectPool").Startspecialpowerup(0.1f);
        Assert.True(Run.Until(() => GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.Jetpack, 5f));
        Assert.Equal("Chintu_Flybag", Run.Pose);
        Assert.True(Run.Until(() => Time.timeScale == 0f, 2f));
        Assert.Equal(GameManager.GameStatus.Tutorial, GameManager.Instance.Status);
        Assert.NotNull(GameObject.Find("SkyTutorialCanvas"));

        Commands.Hold(0.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Skycollectabletutorial"));
        Assert.Null(GameObject.Find("SkyTutorialCanvas"));
        Assert.True(Run.Player.transform.position.y >= 2.5f);
        int before = GameLogicController.Coin;
        // If no coin arrives within three seconds, HoldUntilCoin keeps holding to steer the player
        // into one.
        Assert.True(Run.Until(() => GameLogicController.Coin > before, 3f) || HoldUntilCoin(before));
    }

    /// <summary>
    /// Holds for 0.3 seconds at a time, at most ten times, while the coin count still equals
    /// before. It returns whether the count rose.
    /// </summary>
    static bool HoldUntilCoin(int before)
    {
        for (int i = 0; i < 10 && GameLogicController.Coin == before; i++) Commands.Hold(0.3f);
        return GameLogicController.Coin > before;
    }

    [Fact]
    public void Job12_UpgradeWithSavedCoins()
    {
        // 5000 saved coins pay for two steps of power 3. The first step costs 1500 (5000 to 3500),
        // marks the power as purchased and sets its time to 4. The second step costs 3000 (3500 to
        // 500) and sets the time to 8.
        Run.Start("MainMenu", ("finaltotalcoins", 5000));
        Commands.Tap("UpgradePowerUps", "UpgradePower", "3");
        Assert.Equal(1, UpgradePowerUps.powerupstep3);
        Assert.Equal(3500, PlayerPrefs.GetInt("finaltotalcoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("poweruppurchased3"));
        Assert.Equal(4f, PlayerPrefs.GetFloat("poweruptime3"));
        Assert.True(PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_07"));

        Commands.Tap("UpgradePowerUps", "UpgradePower", "3");
        Assert.Equal(2, PlayerPrefs.GetInt("powerupstep3"));
        Assert.Equal(8f, PlayerPrefs.GetFloat("poweruptime3"));
        Assert.Equal(500, PlayerPrefs.GetInt("finaltotalcoins"));

        // Coins that fall short buy nothing and change nothing.
        Commands.Tap("UpgradePowerUps", "UpgradePower", "3");
        Assert.Equal(2, UpgradePowerUps.powerupstep3);
        Assert.Equal(500, PlayerPrefs.GetInt("finaltotalcoins"));
        Assert.Equal(8f, PlayerPrefs.GetFloat("poweruptime3"));
    }

    [Fact]
    public void Job13_Settings()
    {
        Run.Start("MainMenu");
        AudioSource music = Run.Find<AudioSource>("BGSound");
        // The intro clip must give way to the loop clip within 16 seconds.
        Assert.Equal("BackgroundTrackIntro", music.clip.name);
        Assert.True(music.isPlaying);
        Run.Wait(16f);
        Assert.Equal("BackgroundTrackLoop", music.clip.name);

        // MusicOff saves MusicStat as 1, stops the music, mutes clicks and shows the off graphic.
        // MusicOn starts the music again and restores the swoosh volume to 1.
        Commands.Tap("Settings", "MusicOff", null);
        Assert.Equal(1, PlayerPrefs.GetInt("MusicStat"));
        Assert.False(music.isPlaying);
        Assert.Equal(0f, Run.Find<AudioSource>("ClickSound").volume);
        Assert.NotNull(GameObject.Find("MusicOffGraphic"));
        Commands.Tap("Settings", "MusicOn", null);
        Assert.True(music.isPlaying);
        Assert.Equal(1f, Run.Find<AudioSource>("SwooshSound").volume);

        // ToggleBGVolume lowers the music to 0.3. LowQualitySetting saves HighQuality as 0 and
        // sets the texture limit to 1.
        Commands.Tap("Settings", "ToggleBGVolume", null);
        Assert.Equal(0.3f, music.volume);
        Commands.Tap("Settings", "LowQualitySetting", null);
        Assert.Equal(0, PlayerPrefs.GetInt("HighQuality"));
        Assert.NotNull(GameObject.Find("LowQualityOn"));
        Assert.Equal(1, QualitySettings.masterTextureLimit);

        // Music turned off in the menu carries into the Game scene, where other sounds are silent.
        Commands.Tap("Settings", "MusicOff", null);
        Run.Load("Game");
        Assert.Equal(0f, Run.Find<AudioSource>("OtherSounds").volume);
    }

    [Fact]
    public void Job14_Language()
    {
        Run.Start("MainMenu");
        // The Hindi choice is saved under font, so labels stay in Hindi after a reload until
        // English is chosen again.
        Assert.Equal("PLAY", GameObject.Find("PlayLabel").GetComponentInChildren<UnityEngine.UI.Text>().text);
        Commands.Tap("Language", "ChangeToHindi", null);
        Assert.Equal("खेलें", GameObject.Find("PlayLabel").GetComponentInChildren<UnityEngine.UI.Text>().text);
        Run.Load("MainMenu");
        Assert.Equal("hindi", PlayerPrefs.GetString("font"));
        Assert.Equal("सेटिंग्स", GameObject.Find("SettingsLabel").GetComponentInChildren<UnityEngine.UI.Text>().text);
        Commands.Tap("Language", "ChangeToEnglish", null);
        Assert.Equal("SETTINGS", GameObject.Find("SettingsLabel").GetComponentInChildren<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void Job15_CharacterSelect()
    {
        // SelectCharacter.i is static and keeps its value across tests, so it is reset before the
        // scene starts. One Next from index 0 shows Green, and confirming saves Character 1 and
        // returns to MainMenu after one step. The Game scene then spawns Chintu_Green.
        SelectCharacter.i = 0;
        Run.Start("character");
        Commands.Tap("NextButton", "Select", null);
        Assert.NotNull(GameObject.Find("Green"));
        Assert.Null(GameObject.Find("Orange"));
        Commands.Tap("ConfirmButton", "Select", null);
        Engine.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("Character"));
        Run.Load("Game");
        Assert.Equal("Chintu_Green", PlayableCharacter.pcinstance.name);
    }

    [Fact]
    public void Job16_Scenes()
    {
        // GameInstructions set to 1 skips the first-run tutorial. Each scene-loading tap needs one
        // Engine.Step before the active scene changes. RestartLevel must rebuild the Game scene
        // with a new GameManager instance.
        Run.Start("MainMenu", ("GameInstructions", 1f));
        Commands.Tap("CharacterButton", "LoadScene", "character");
        Engine.Step();
        Assert.Equal("character", SceneManager.GetActiveScene().name);
        Commands.Tap("Canvas_UI", "GoToMainMenu", null);
        Engine.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Commands.Tap("PlayButton", "LoadScene", "Game");
        Engine.Step();
        GameManager first = GameManager.Instance;
        Commands.Tap("LevelManager", "RestartLevel", null);
        Engine.Step();
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.NotSame(first, GameManager.Instance);
        Commands.Tap("MenuButton", "LoadScene", "MainMenu");
        Engine.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job17_PlayGames()
    {
        // Failure flags saved earlier are retried at sign-in: Run500Failed becomes Run500 and is
        // cleared, and the saved total of 42 points is posted to the leaderboard.
        Run.Start("MainMenu", ("Run500Failed", 1), ("ScorePostedOnLeaderboardFailed", 1), ("totalpoints", 42));
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(1, PlayerPrefs.GetInt("Run500"));
        Assert.Equal(0, PlayerPrefs.GetInt("Run500Failed"));
        Assert.Equal(42, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID"]);

        // Both UIs print their content while signed in. After sign-out the leaderboard prints
        // nothing, and the user stays signed out across a reload.
        Assert.Contains("ACHIEVEMENT_ID_01", Run.Output(() => Commands.Tap("GoogleLoginManager", "ShowachievementsUI", null)));
        Assert.Contains("LEADERBOARD_ID 42", Run.Output(() => Commands.Tap("LeaderboardButton", "DisplayLeaderboardOnlyUI", null)));
        Commands.Tap("GoogleLoginManager", "GoogleSignOut", null);
        Assert.False(Social.localUser.authenticated);
        Assert.Equal("", Run.Output(() => Commands.Tap("LeaderboardButton", "DisplayLeaderboardOnlyUI", null)));
        Run.Load("MainMenu");
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void Job18_SessionStatsOfTheLastRuns()
    {
        // Two runs of 5 and 8 simulated seconds add their points to totalpoints. The menu lists
        // the newer run first as Session1 and the older one as Session2, and shows 0 for a slot
        // with no run.
        Run.Game();
        Run.Shielded = true;
        Run.Wait(5f);
        int firstDistance = (int)LevelManager.Instance.DistanceTraveled;
        int firstPoints = (int)GameManager.Instance.Points;
        LevelManager.Instance.KillCharacter(PlayableCharacter.pcinstance);
        Run.Load("Game");
        Run.Shielded = true;
        Run.Wait(8f);
        int secondDistance = (int)LevelManager.Instance.DistanceTraveled;
        int secondPoints = (int)GameManager.Instance.Points;
        LevelManager.Instance.KillCharacter(PlayableCharacter.pcinstance);

        Assert.Equal(firstPoints + secondPoints, PlayerPrefs.GetInt("totalpoints"));
        Run.Load("MainMenu");
        Assert.Equal(secondDistance.ToString(), Run.Text("Session1Distance"));
        Assert.Equal("8s", Run.Text("Session1Time"));
        Assert.Equal(firstDistance.ToString(), Run.Text("Session2Distance"));
        Assert.Equal("5s", Run.Text("Session2Time"));
        Assert.Equal("0", Run.Text("Session3Distance"));
    }

    [Fact]
    public void Job19_ShareAndRate()
    {
        Run.Start("MainMenu");
        // Sharing sends an Android SEND intent with a fixed subject and the store link, and leaves
        // no app info panel open. RateUs opens the same link.
        string shared = Run.Output(() => { Commands.Tap("ShareAndRate", "OnAndroidTextSharingClick", null); Engine.Step(); });
        Assert.Contains("android.intent.action.SEND", shared);
        Assert.Contains("android.intent.extra.SUBJECT=\"HELLO THERE\"", shared);
        Assert.Contains("android.intent.extra.TEXT=\"https://play.google.com/store/apps/developer?id=sample%20studio&hl=en\"", shared);
        Assert.Null(GameObject.Find("Panel_AppInfo"));
        Assert.Equal("OpenURL: https://play.google.com/store/apps/developer?id=sample%20studio&hl=en\n",
            Run.Output(() => Commands.Tap("ShareAndRate", "RateUs", null)));
    }

    [Fact]
    public void Job20_Billboard()
    {
        byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
        // Binding a listener to port 0 makes the system choose a free port. The port is read, then
        // released so the HttpListener can use it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        int requests = 0;
        using (HttpListener server = new HttpListener())
        {
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // The serving thread answers every request with the png bytes and counts it through
            // Interlocked, since the test reads requests from its own thread. GetContext throws
            // once the server stops, and the empty catch ends the loop. IsBackground keeps the
            // thread from holding the process open.
            Thread serving = new Thread(() =>
            {
                try
                {
                    while (server.IsListening)
                    {
                        HttpListenerContext context = server.GetContext();
                        Interlocked.Increment(ref requests);
                        context.Response.OutputStream.Write(png, 0, png.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true };
            serving.Start();

            // The menu downloads the billboard picture and saves it as BillboardTex.png in the
            // persistent data path. The Game billboard then shows a texture of width 1, and
            // returning to the menu must make no new request.
            Run.StartServing("MainMenu", "http://127.0.0.1:" + port + "/ad.png", ("GameInstructions", 1f));
            Assert.True(Run.Until(() => TexDownloader.TexDownloaderInstance.DownloadedSprite != null, 5f));
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "BillboardTex.png")));
            Run.Load("Game");
            Run.Wait(0.1f);
            Sprite shown = Run.Find<SpriteRenderer>("Billboard").sprite;
            Assert.Equal(1, shown.texture.width);
            int made = requests;
            Run.Load("MainMenu");
            Assert.Equal(made, requests);
            server.Stop();
        }
    }

    [Fact]
    public void Job21_WeatherFpsCameraImpactSnapAndCoinRemoval()
    {
        Run.Game();
        Run.Shielded = true;
        Run.Wait(2f);
        // After two seconds the FPS label reads 60 to 62. The billboard sits at y 2.5, and the
        // impact effects share the player's local position. The camera holds x 0 and z -10 but
        // must rise more than 0.3 within 0.2 seconds of a jump.
        Assert.Matches("^FPS 6[0-2]$", Run.Text("FPS"));
        Assert.Equal(2.5f, GameObject.Find("Billboard").transform.position.y, 3);
        Assert.Equal(Run.Player.transform.localPosition, GameObject.Find("ImpactEffects").transform.localPosition);
        Transform camera = Camera.main.transform;
        Assert.Equal(new Vector3(0f, camera.position.y, -10f), camera.position);
        float low = camera.position.y;
        Commands.Swipe(300f);
        Run.Wait(0.2f);
        Assert.True(camera.position.y > low + 0.3f);

        // Weather counts as showing when a Rain or Snow object exists, and it must appear within
        // 30 seconds.
        Func<bool> showing = () => GameObject.Find("Rain") != null || GameObject.Find("Snow") != null;
        Assert.True(Run.Until(showing, 30f));
        // Switched off while an effect shows, the weather hides it, and switched on it starts again.
        WeatherEffects weather = Run.Find<WeatherEffects>("Weather");
        weather.enabled = false;
        weather.enabled = true;
        Assert.False(showing());
        Assert.True(Run.Until(showing, 30f));
        // Within 30 seconds some coin arc must have fewer than four destroycoin children left.
        Assert.True(Run.Until(() => UnityEngine.Object.FindObjectsOfType<PoolObject>().Any(p => p.name.StartsWith("CoinArc") && p.GetComponentsInChildren<destroycoin>().Length < 4), 30f));
    }
}
