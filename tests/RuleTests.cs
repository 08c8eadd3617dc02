/*
 * Checks single rules behind the job tests, each in a short scene: milestone thresholds,
 * wrap-around, save conditions, power-up timing and effects, enemy bands, upgrade limits and
 * pooling. Tagged returns one object by tag for Run.Touch. Alive holds only while the player
 * object exists and the status is GameInProgress, so it becomes false as soon as a hit ends the
 * run.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    static GameObject Tagged(string tag) { return GameObject.FindGameObjectWithTag(tag); }

    static bool Alive { get { return PlayableCharacter.pcinstance != null && GameManager.Instance.Status == GameManager.GameStatus.GameInProgress; } }

    [Fact]
    public void CoinBagThresholdsDouble()
    {
        Run.Game();
        Run.Shielded = true;
        // The points are added in order with no reset between rounds, so each expected label also
        // depends on the earlier rounds. One Engine.Step lets the label update before it is read.
        foreach ((int points, string shown) in new[] { (99, ""), (100, "100"), (150, "100"), (200, "200"), (399, "200"), (400, "400") })
        {
            GameManager.Instance.AddPoints(points);
            Engine.Step();
            Assert.Equal(shown, Run.Text("MilestoneText"));
        }
    }

    [Fact]
    public void SelectCharacterWrapsBothWays()
    {
        SelectCharacter.i = 0;
        Run.Start("character");
        // From index 0, Next shows Green, Red and Orange, then wraps to Green. Previous from Green
        // goes to Orange and then Red. Confirming Red saves 2, and a reload shows Red again.
        foreach (string shown in new[] { "Green", "Red", "Orange", "Green" })
        {
            Commands.Tap("NextButton", "Select", null);
            Assert.NotNull(GameObject.Find(shown));
        }
        // Previous steps back, and from the first character to the last.
        foreach (string shown in new[] { "Orange", "Red" })
        {
            Commands.Tap("PreviousButton", "Select", null);
            Assert.NotNull(GameObject.Find(shown));
        }
        Commands.Tap("ConfirmButton", "Select", null);
        Assert.Equal(2, PlayerPrefs.GetInt("Character"));
        Run.Load("character");
        Assert.NotNull(GameObject.Find("Red"));
        Assert.Null(GameObject.Find("Orange"));
    }

    [Fact]
    public void HighScoreSavedOnlyWhenStrictlyGreater()
    {
        Run.Start("MainMenu");
        // Equal scores are refused: 100 saves, while a second 100 and then 99 do not, and 101
        // saves again.
        Assert.True(SingleHighScoreManager.SaveNewHighScore(100f));
        Assert.False(SingleHighScoreManager.SaveNewHighScore(100f));
        Assert.False(SingleHighScoreManager.SaveNewHighScore(99f));
        Assert.True(SingleHighScoreManager.SaveNewHighScore(101f));
        Assert.Equal(101f, SingleHighScoreManager.GetHighScore());
    }

    [Fact]
    public void QualityFollowsTheScreenUntilChosen()
    {
        // On the default screen, quality starts high with texture limit 0. At 1280x720 the
        // automatic choice drops to HighQuality 0 with limit 2. After switching to manual and
        // choosing high, Quality is saved as Manual, and a reload keeps HighQuality 1 with limit 1
        // and vSync off.
        Run.Start("MainMenu");
        Assert.Equal(1, PlayerPrefs.GetInt("HighQuality"));
        Assert.Equal(0, QualitySettings.masterTextureLimit);

        Screen.SetResolution(1280, 720, true);
        Run.Load("MainMenu");
        Assert.Equal(0, PlayerPrefs.GetInt("HighQuality"));
        Assert.Equal(2, QualitySettings.masterTextureLimit);

        Commands.Tap("Settings", "AutoToManualQualityShift", null);
        Commands.Tap("Settings", "HighQualitySetting", null);
        Run.Load("MainMenu");
        Assert.Equal("Manual", PlayerPrefs.GetString("Quality"));
        Assert.Equal(1, PlayerPrefs.GetInt("HighQuality"));
        Assert.Equal(1, QualitySettings.masterTextureLimit);
        Assert.Equal(0, QualitySettings.vSyncCount);
    }

    [Fact]
    public void PowerUpDurationSetsThePanelSpeed()
    {
        Run.Game(("powerupstep2", 1));
        Run.Shielded = true;
        Animator panel = Run.Find<Animator>("PowerUpPanel");
        // Each touch restarts the skateboard timer, with a panel speed set by the saved upgrade.
        // The listed speeds fit 12 / (3 + upgrade / 2): at 8 that gives 12 / 7 ≈ 1.71.
        foreach ((float upgrade, float speed) in new[] { (0f, 4f), (4f, 2.4f), (8f, 1.71f), (12f, 1.33f) })
        {
            PlayerPrefs.SetFloat("poweruptime2", upgrade);
            Run.Touch(Tagged("Skateboard"));
            Assert.Equal(speed, panel.speed);
            Assert.Equal("SkateboardTimer", panel.state);
        }
        // A board taken again near the end restarts its looping sound, which stops with the power.
        Run.Wait(5.5f);
        Run.Touch(Tagged("Skateboard"));
        // Once the power returns to None, the other-sounds source must not still be playing in a
        // loop.
        Assert.True(Run.Until(() => GameLogicController.instance.activepowerup == GameLogicController.ActivePowerUp.None, 1f));
        AudioSource sound = Run.Find<AudioSource>("OtherSounds");
        Assert.False(sound.isPlaying && sound.loop);
    }

    [Fact]
    public void ShieldBlocksHitsAndSkateboardAbsorbsOne()
    {
        // With a shield active, touching MadDog leaves the player alive. With a skateboard, the
        // first hit removes the board with smoke and sound sfx15 and keeps the player alive. A
        // second hit ends the run and saves ObstacleVideoIndex as 2.
        Run.Game(("powerupstep3", 1), ("poweruptime3", 4f));
        Run.Wait(0.5f);
        Run.Touch(Tagged("Shield"));
        Assert.True(Run.Player.GetComponent<CharacterReborn>().IsInvinsible);
        Assert.True(Run.Player.GetComponent<CollisionEvents>().PowerUpEffect[0].GetComponent<SpriteRenderer>().enabled);
        Run.Touch(Tagged("MadDog"));
        Engine.Step();
        Assert.True(Alive);

        Run.Game(("powerupstep2", 1), ("poweruptime2", 4f));
        Run.Wait(0.5f);
        Run.Touch(Tagged("Skateboard"));
        Assert.Equal("chintu_run_skateboard", Run.Pose);
        Run.Touch(Tagged("MadDog"));
        Engine.Step();
        Assert.True(Alive);
        Assert.Equal(GameLogicController.ActivePowerUp.None, GameLogicController.instance.activepowerup);
        Assert.True(Run.Find<ParticleSystem>("CFXSmokePuffs").isPlaying);
        Assert.Equal("sfx15", Run.Sound);
        Run.Touch(Tagged("MadDog"));
        Engine.Step();
        Assert.False(Alive);
        Assert.Equal(2, PlayerPrefs.GetInt("ObstacleVideoIndex"));
    }

    [Fact]
    public void MediumEnemiesComeBetweenSpeedDifferences10And15()
    {
        Run.Game();
        Run.Shielded = true;
        // Adding 12 to the speed puts the level in the band named by the test, so one EnemyAppear
        // call must move a medium enemy.
        LevelManager.Instance.AddSpeed(12f);
        EnemyPooling enemies = Run.Find<EnemyPooling>("Enemy_ObjectPool");
        enemies.EnemyAppear();
        Assert.Contains(enemies.MedEnemyPool, e => e.GetComponent<MoveForward>().enabled);
    }

    [Fact]
    public void CoinsAchievementIsNotSentAgainAfterARestart()
    {
        // The flag is already set and the total is already 100000. The first coin counts as 1, but
        // achievement 11 must not be sent again.
        Run.Game(("Collect100000Coins", 1), ("finaltotalcoins", 100000));
        Run.Shielded = true;
        Run.Touch(Tagged("Coin"));
        Assert.Equal(1, GameLogicController.Coin);
        Assert.False(PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_11"));
    }

    [Fact]
    public void MultiplierStepsAndMagnetPull()
    {
        // The multiplier at step 2 makes each coin worth 3 and plays the 3x effect. The magnet
        // must shift some coin's height within 4 seconds and then collect at least five coins,
        // worth 15 at three each.
        Run.Game(("powerupstep0", 2));
        Run.Shielded = true;
        Run.Touch(Tagged("Multiplier"));
        Run.Touch(Tagged("Coin"));
        Assert.Equal(3, GameLogicController.Coin);
        Assert.Equal("Multiplier3xEffct", Run.Player.GetComponent<CollisionEvents>().MainPowerUpEffect[0].GetComponentInChildren<Animator>().state);

        Run.Touch(Tagged("Magnet"));
        Assert.True(GameLogicController.instance.IsMagnetPowerActive);
        Dictionary<GameObject, Vector3> start = GameObject.FindGameObjectsWithTag("Coin").ToDictionary(c => c, c => c.transform.localPosition);
        Run.Find<ObjectPooling>("Collectables_ObjectPool").SpawnCollectableCoin();
        Assert.True(Run.Until(() => start.Any(c => c.Key.transform.localPosition.y != c.Value.y), 4f));
        int before = GameLogicController.Coin;
        Assert.True(Run.Until(() => GameLogicController.Coin >= before + 5 * 3, 4f));
    }

    [Fact]
    public void SpecsShowTheDangerAlert()
    {
        // Specs run the SpecsTimer panel, and an enemy appearing while they are active sets the
        // danger indicator to its alert state.
        Run.Game(("powerupstep5", 1));
        Run.Shielded = true;
        Run.Touch(Tagged("Specs"));
        Assert.Equal("SpecsTimer", Run.Find<Animator>("PowerUpPanel").state);
        Run.Find<EnemyPooling>("Enemy_ObjectPool").EnemyAppear();
        Assert.Equal("AlertIndicator", Run.Find<Animator>("DangerIndicator").state);
    }

    [Fact]
    public void DyingInTheFirstRunTutorialRestartsTheLevel()
    {
        // Without GameInstructions, the Game scene opens in the tutorial. A death there reloads
        // Game within 1.1 seconds with a new GameManager and leaves GameInstructions at 0.
        Run.Start("MainMenu");
        Run.Load("Game");
        Run.Wait(3f);
        GameManager first = GameManager.Instance;
        LevelManager.Instance.KillCharacter(PlayableCharacter.pcinstance);
        Run.Wait(1.1f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.NotSame(first, GameManager.Instance);
        Assert.Equal(0f, PlayerPrefs.GetFloat("GameInstructions"));
    }

    [Fact]
    public void SwipesTooShortSidewaysOrInTheAirDoNotJump()
    {
        Run.Game();
        Run.Shielded = true;
        Run.Wait(0.5f);
        // A 10-unit upward drag and a mostly sideways drag, sent as raw touches with a step after
        // each, must leave the player running. After that, a second upward swipe made while the
        // player is rising must lower the upward velocity.
        foreach (Vector2 end in new[] { new Vector2(500f, 510f), new Vector2(900f, 520f) })
        {
            Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(500f, 500f) });
            Engine.Step();
            Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = end });
            Engine.Step();
            Input.SetTouches();
            Assert.Equal(PlayerState.RUNNING, Jumper.State);
        }
        Commands.Swipe(300f);
        Run.Wait(0.2f);
        float rising = Run.Player.GetComponent<Rigidbody2D>().velocity.y;
        Commands.Swipe(300f);
        Assert.True(Run.Player.GetComponent<Rigidbody2D>().velocity.y < rising);
    }

    [Fact]
    public void PauseIsSkippedAfterGameOverOrWhenTimeIsStopped()
    {
        Run.Game();
        Run.Shielded = true;
        // With time already stopped, the Pause tap changes nothing. After a death, the pause and
        // resume commands must leave the status at GameOver.
        GameManager.Instance.SetTimeScale(0f);
        Commands.Tap("GameManager", "Pause", null);
        Assert.Equal(GameManager.GameStatus.GameInProgress, GameManager.Instance.Status);
        GameManager.Instance.ResetTimeScale();

        LevelManager.Instance.KillCharacter(PlayableCharacter.pcinstance);
        Commands.Run("pause");
        Commands.Run("resume");
        Assert.Equal(GameManager.GameStatus.GameOver, GameManager.Instance.Status);
    }

    [Fact]
    public void UpgradesStopAtTheThirdStepAndAllFullUnlocks()
    {
        // Power 0 is already at step 3, so its tap spends nothing. Power 5 goes from step 2 to 3
        // for 6000 coins (7000 to 1000). Since the other five Full flags are already set,
        // SpecsFull and achievement 10 follow.
        Run.Start("MainMenu", ("powerupstep0", 3), ("powerupstep5", 2), ("finaltotalcoins", 7000),
            ("MultiplierFull", 1), ("MagnetFull", 1), ("SkateboardFull", 1), ("ShieldFull", 1), ("JetpackFull", 1));
        Commands.Tap("UpgradePowerUps", "UpgradePower", "0");
        Assert.Equal(7000, PlayerPrefs.GetInt("finaltotalcoins"));
        Commands.Tap("UpgradePowerUps", "UpgradePower", "5");
        Assert.Equal(3, UpgradePowerUps.powerupstep5);
        Assert.Equal(1000, PlayerPrefs.GetInt("finaltotalcoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("SpecsFull"));
        Assert.True(PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_10"));
    }

    [Fact]
    public void SessionRecordKeepsTheLastTen()
    {
        // Slots TotalCoin1 to TotalCoin10 start at 1 to 10. After a death the run's coins go into
        // slot 1 and each older value moves down one place, so slot 2 holds 1 and slot 10 holds 9,
        // and the old 10 is dropped.
        var prefs = Enumerable.Range(1, 10).Select(n => ("TotalCoin" + n, (object)n)).ToArray();
        Run.Game(prefs);
        Run.Shielded = true;
        Run.Wait(1f);
        LevelManager.Instance.KillCharacter(PlayableCharacter.pcinstance);
        Assert.Equal(GameLogicController.Coin, PlayerPrefs.GetInt("TotalCoin1"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalCoin2"));
        Assert.Equal(9, PlayerPrefs.GetInt("TotalCoin10"));
    }

    [Fact]
    public void PickupsComeBackToTheirPlaceInTheirRows()
    {
        // Each pickup's row is its grandparent and the row's pool is the row's parent, and the
        // pickup's offset from its row is recorded. Only the multiplier's row is kept in the
        // power-up list. Each row in turn must then leave its pool, come back within ten seconds
        // and hold its pickup at the recorded offset.
        Run.Game(("poweruppurchased2", 1));
        Run.Shielded = true;
        Transform[] pickups = { GameObject.Find("Skateboard").transform, GameObject.Find("Multiplier").transform };
        Transform[] rows = pickups.Select(p => p.parent.parent).ToArray();
        Transform[] pools = rows.Select(r => r.parent).ToArray();
        Vector3[] places = pickups.Select((p, i) => p.position - rows[i].position).ToArray();
        Run.Find<PowerUpPooling>("PowerUpCollectables_ObjectPool").powerupcollectablelist.RemoveAll(r => r != rows[1].gameObject);
        for (int i = 0; i < 2; i++)
        {
            Assert.True(Run.Until(() => rows[i].parent != pools[i], 60f));
            Assert.True(Run.Until(() => rows[i].parent == pools[i], 10f));
            Assert.Equal(places[i], pickups[i].position - rows[i].position);
        }
    }
}
