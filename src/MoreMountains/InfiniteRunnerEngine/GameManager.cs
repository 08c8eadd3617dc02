/*
 * Runs one round of an infinite runner. It keeps lives, time scale and status, and turns distance
 * traveled into points. Start sets lives and Time.timeScale, then starts a coroutine that
 * recomputes points every 0.1 s while Status is GameInProgress. Pause and UnPause save and restore
 * status and Time.timeScale, set the music volume and stop or resume the game-over video. EndGame
 * freezes the level and hides gameplay UI, then either restarts the level or plays an obstacle
 * video that finishgamevideo closes. Instance is null until Awake has run.
 */
using System.Collections;
using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
    public class GameManager : MonoBehaviour
    {
        public enum GameStatus { BeforeGameStart, GameInProgress, Paused, GameOver, LifeLost, Tutorial };

        public int CurrentLives { get; protected set; }
        public int TotalLives = 1;
        public float TimeScale;
		public float Points { get; protected set; }
        public GameStatus Status { get; protected set; }
		public GameObject[] parallaxelements;
        public GameObject UICanvas;
        public GameObject weather;
        public GameObject GameOverVideoPlayer;
        public GameObject VideoTextGraphicsManager;
        public GameObject coinbaglogic;
        
        /// <summary>
        /// Holds the engine time scale in effect just before the latest SetTimeScale call, so
        /// ResetTimeScale undoes only that call.
        /// </summary>
        protected float _savedTimeScale;
        protected float _pointsPerSecond;
		/// <summary>
		/// Saved by Pause and restored by UnPause, so resuming returns to the status the game had
		/// before, not always GameInProgress.
		/// </summary>
		protected GameStatus _statusBeforePause;
        /// <summary>
        /// Keeps the handle of the running score loop so that AutoIncrementScore(false) stops that
        /// same loop.
        /// </summary>
        protected IEnumerator _scoreCoroutine;

		protected static GameManager instance;
		public static GameManager Instance
		{
			get { return instance; }
		}

		public void Awake()
		{
			// Each Awake overwrites the static field, so a second GameManager in the scene
			// replaces the first as Instance.
			instance = this;
		}

        protected virtual void Start()
        {
			CurrentLives = TotalLives;
            _savedTimeScale = TimeScale;
            // If TimeScale is left at 0 the game starts frozen, and Pause then returns early
            // because of its 0.01 threshold.
            Time.timeScale = TimeScale;
            AutoIncrementScore(true);
        }
        public virtual void SetPointsPerSecond(float newPointsPerSecond)
        {
            _pointsPerSecond = newPointsPerSecond;
        }

        public virtual void SetStatus(GameStatus newStatus)
        {
            Status = newStatus;
        }

        /// <summary>
        /// Sets the TimeScale field but leaves Time.timeScale as it is. Points are zeroed only
        /// after GameStart fires, so GameStart listeners still see the old score.
        /// </summary>
        public virtual void Reset()
        {
            TimeScale = 1f;
            SetStatus(GameStatus.GameInProgress);
            EventManager.TriggerEvent("GameStart");
            Points = 0f;

            GUIManager.Instance.RefreshPoints(Points);
        }
        /// <summary>
        /// Passing true creates a fresh IncrementScore loop and stores its handle. Passing false
        /// stops the loop stored last.
        /// </summary>
        public virtual void AutoIncrementScore(bool status)
        {
            if(status)
            {
                _scoreCoroutine = IncrementScore();
                StartCoroutine(_scoreCoroutine);
            }
            else
            {
                StopCoroutine(_scoreCoroutine);
            }
        }

        protected virtual IEnumerator IncrementScore()
        {
            while(true)
            {
                // The loop keeps running while paused or over but adds no score then.
                // WaitForSeconds uses scaled time, so the wait does not finish while
                // Time.timeScale is 0.
                if (Status == GameStatus.GameInProgress)
                {
                    CalculatePoints();
                }

                yield return new WaitForSeconds (0.1f);
            }
        }

        private float pointsdistancecovered;

        public void CalculatePoints()
        {
            // The score comes from distance alone: a distance of 1234 gives 24.68.
            pointsdistancecovered = LevelManager.Instance.DistanceTraveled / 50f;

            AddPoints (pointsdistancecovered);
        }

		public virtual void AddPoints(float pointsToAdd)
		{
			// Replaces the score instead of adding to it, truncated to an integer: 24.68 becomes
			// 24, which is also copied to GameStats.
			Points = (int)pointsToAdd;
			GameStats.instance.Points = (int)Points;
			GameStats.instance.CheckPointsStats (); 

			if (GUIManager.Instance != null)
			{
				GUIManager.Instance.RefreshPoints(Points);
			}
		}

        public virtual void LoseLives()
        {
            // Keeps lives from going below zero; further calls at zero change nothing.
            if (CurrentLives <= 0f)
            {
                return;
            }
            else
            {
                CurrentLives = CurrentLives - 1;
            }
        }

        public virtual void SetTimeScale(float newTimeScale)
        {
			// Records Time.timeScale, not the TimeScale field, so after Pause the saved value is
			// the running speed.
			_savedTimeScale = Time.timeScale;
            Time.timeScale = newTimeScale;
        }

        public void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
            }
            else
            {
                // Unity calls this with false when the app resumes, so a game in progress comes
                // back paused unless it has already ended.
                if (Status != GameStatus.GameOver)
                    Pause();
            }
        }

        public virtual void ResetTimeScale()
        {
            Time.timeScale = _savedTimeScale;
        }
        public virtual void Pause()
        {
            // if the time scale is already 0, we don't pause the game
            if (Time.timeScale <= 0.01f)
            {
                // A time scale at or near zero counts as already paused, so status and
                // _statusBeforePause are not overwritten a second time.
                return;
            }
            // we turn the pause screen on
            _statusBeforePause = GameManager.Instance.Status;
            GameManager.Instance.SetStatus(GameStatus.Paused);
            GameManager.Instance.SetTimeScale(0.0f);
            GUIManager.Instance.PauseScreen.SetActive(true);
            EventManager.TriggerEvent("Pause");
            
            // Looks up the music object by name on every call and lowers it to 0.3. UnPause and
            // EndGame set it back to 0.5.
            AudioSource BGMusicaudio = GameObject.Find("BGMusic").GetComponent<AudioSource>();
            BGMusicaudio.volume =  0.3f;

            GameLogicController.instance.GetComponent<GameLogicController>().ToggleSfxOnGameStatus();

            // The video speed is changed only when the game-over video is showing, so pausing
            // during play leaves the player untouched.
            if (GameOverVideoPlayer.activeSelf == true)
            {
                GameOverVideoPlayer.GetComponent<MediaPlayerCtrl>().SetSpeed(0.0f);
            }
        }

        public virtual void UnPause()
        {
            // we resume the game
            
            GameManager.Instance.SetTimeScale (1f);
            // UnPause always resumes at time scale 1, whatever TimeScale was set to at Start.
            GameManager.Instance.SetStatus(_statusBeforePause);

            AudioSource BGMusicaudio = GameObject.Find("BGMusic").GetComponent<AudioSource>();
            BGMusicaudio.volume =  0.5f;

            GameLogicController.instance.GetComponent<GameLogicController>().ToggleSfxOnGameStatus();

            if (GameOverVideoPlayer.activeSelf == true)
            {
                GameOverVideoPlayer.GetComponent<MediaPlayerCtrl>().SetSpeed(1.0f);
            }
        }

        public virtual void EndGame()
        {
            Instance.SetStatus (GameStatus.GameOver);
            AudioSource BGMusicaudio = GameObject.Find("BGMusic").GetComponent<AudioSource>();
            BGMusicaudio.volume =  0.5f;
            Camera.main.GetComponent<Animator>().Play("ZoomInOnGameOver");
            // Stops the score loop first so the final score stays fixed while the game-over
            // sequence runs.
            AutoIncrementScore (false);
            
            LevelManager.Instance.SetSpeed();

            for (int i = 0; i < parallaxelements.Length; i ++)
            {
                // Sets the speed of each parallax layer to zero so the background stops along with
                // the level.
                parallaxelements[i].GetComponent<ParallaxOffset>().Speed = 0f;
            }

            GameObject SpawnerManager = GameObject.Find("SpawnerManager");

            if (SpawnerManager != null)
            {
                SpawnerManager.SetActive (false);
            }

            GUIManager.Instance.ShowPlayerStats ();
            UICanvas.SetActive (false);

            GameObject PowerUpPanel = GameObject.Find("PowerUpPanel");
            if (PowerUpPanel != null)
            {
                PowerUpPanel.SetActive (false);
            }

            if (weather.activeSelf == true)
            {
                weather.SetActive(false);
            }

            // PlayerPrefs.GetFloat returns 0 for a missing key, so the first game restarts the
            // level. A value of 1 plays the video instead, and any other value leaves only the
            // stats view.
            if (PlayerPrefs.GetFloat("GameInstructions") == 0f)
            {
                StartCoroutine(startinstructionagain());
            }

            if (PlayerPrefs.GetFloat("GameInstructions") == 1f)
            {
                StartCoroutine(startgamevideo());
            }
        }

        IEnumerator startinstructionagain()
        {
            // Restarts the level after one second of scaled time.
            yield return new WaitForSeconds(1f);

            LevelManager.Instance.GetComponent<LevelSelector>().RestartLevel();
           
        }

    IEnumerator startgamevideo()
    {

            yield return new WaitForSeconds(2f);

            bgmusic BGMusic = GameObject.Find("BGMusic").GetComponent<bgmusic>();
            BGMusic.GetComponent<bgmusic>().SwitchBGMusicToVideoMusic();

            Camera.main.GetComponent<Animator>().Play("CameraIdle");

            // GetInt returns 0 when the key is unset, so the first video is chosen. An index
            // outside 0–7 leaves filename empty and makes no graphics call.
            int index = PlayerPrefs.GetInt("ObstacleVideoIndex");

            GameOverVideoPlayer.SetActive(true);

            MediaPlayerCtrl mediaCtrl  = GameOverVideoPlayer.GetComponent<MediaPlayerCtrl>();

            string filename = string.Empty;

            switch (index)
            {
                case 0:

                    filename = "AuntyChintuVideo.mp4";
                    VideoTextGraphicsManager.GetComponent<VideoTextManager>().CheckVideoGraphicsStatus(index);

                    break;

                case 1:

                    filename = "CartmanVideo.mp4";
                    VideoTextGraphicsManager.GetComponent<VideoTextManager>().CheckVideoGraphicsStatus(index);

                    break;

                case 2:

                    filename = "MadDogVideo.mp4";

                    VideoTextGraphicsManager.GetComponent<VideoTextManager>().CheckVideoGraphicsStatus(index);

                    break;
  
                case 3:

                    filename = "KidnapperBalloonVideo.mp4";
                    VideoTextGraphicsManager.GetComponent<VideoTextManager>().CheckVideoGraphicsStatus(index);

                    break;

                case 4:

                     filename = "KidnapperLollipopVideo.mp4";
                     VideoTextGraphicsManager.GetComponent<VideoTextManager>().CheckVideoGraphicsStatus(index);

                    break;

                case 5:

                    filename = "MonkeyVideo.mp4";
                    VideoTextGraphicsManager.GetComponent<VideoTextManager>().CheckVideoGraphicsStatus(index);

                    break;

                case 6:

                    filename = "PotholeVideo.mp4";
                    VideoTextGraphicsManager.GetComponent<VideoTextManager>().CheckVideoGraphicsStatus(index);

                    break;

    
                case 7:

                    filename = "RoadBlockerVideo.mp4";
                    VideoTextGraphicsManager.GetComponent<VideoTextManager>().CheckVideoGraphicsStatus(index);

                break;


            }

            mediaCtrl.UnLoad();
            mediaCtrl.Load(filename);
            
            // Waits one frame at a time until the player reports READY before starting playback.
            while (mediaCtrl.GetCurrentState() != MediaPlayerCtrl.MEDIAPLAYER_STATE.READY)
            {
                yield return null;
            }
                
            
            mediaCtrl.Play();


            // The skip button is shown only once playback has started. finishgamevideo hides it
            // again.
            CanvasGroup SkipVideoBtn = GameObject.Find("SkipVideoBtn").GetComponent<CanvasGroup>();
            SkipVideoBtn.alpha = 1;
            SkipVideoBtn.interactable = true;
            SkipVideoBtn.blocksRaycasts = true;

            // Polls each frame until the player reports END. A paused video (speed 0) keeps this
            // loop waiting.
            while ((mediaCtrl.GetCurrentState() != MediaPlayerCtrl.MEDIAPLAYER_STATE.END)) {


  
                yield return null;

            }

            UICanvas.SetActive (true);
            GUIManager.Instance.ShowGameOverScreen();

            GameOverVideoPlayer.SetActive(false);

            finishgamevideo();
        

    }

        /// <summary>
        /// Closes the video phase by restoring the UI, showing the game-over screen, hiding the
        /// player and freeing unused assets. It runs at the end of startgamevideo and can also be
        /// called directly.
        /// </summary>
        public void finishgamevideo()
        {
            CanvasGroup SkipVideoBtn = GameObject.Find("SkipVideoBtn").GetComponent<CanvasGroup>();
            SkipVideoBtn.alpha = 0;
            SkipVideoBtn.interactable = false;
            SkipVideoBtn.blocksRaycasts = false;

            UICanvas.SetActive (true);

            // Unpausing here restores Time.timeScale and the music volume, so the game-over screen
            // is not left frozen.
            if (instance.Status == GameStatus.Paused) {

                this.UnPause ();
            }

            GUIManager.Instance.ShowGameOverScreen();
            GameOverVideoPlayer.SetActive(false);

            Resources.UnloadUnusedAssets();
        }

    }
}
