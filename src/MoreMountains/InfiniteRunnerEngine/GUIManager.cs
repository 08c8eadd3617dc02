using UnityEngine;
using UnityEngine.UI;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine.Events;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// Game UI: the pause and game over screens, the score and coin texts, and the end-of-run stat
	/// saving.
	/// </summary>
	public class GUIManager : MonoBehaviour 
	{
		/// the pause and game over screen objects
		public GameObject PauseScreen;
		public GameObject GameOverScreen;

		/// the Text object used to display points
		public Text	PointsText;
		public Text	ScoreText;
		public Text	HighScoreText;

		public Text	CurrentCoinsText;
		public Text	TotalCoinsText;

		protected static GUIManager _instance;
		private int totalcoinscollected;

		[HideInInspector]
		public int totalpoints;

		/// Static singleton instance
		public static GUIManager Instance
		{
			get { return _instance; }
		}

		/// <summary>
		/// On awake, we initialize our instance.
		/// </summary>
		public void Awake()
		{
			// Overwrites the instance on every Awake, so the most recently woken manager wins.
			_instance = this;
		}

		public virtual void OnGameStart()
		{
		}

		/// <summary>
		/// Ends the game
		/// </summary>
		/// <param name="state">Unused.</param>
		public virtual void SetGameOverScreen(bool state)
		{
			// The state argument is ignored, and the end-of-game flow is left to GameManager.
			GameManager.Instance.EndGame();
		}

		/// <summary>
		/// Updates the points display
		/// </summary>
		/// <param name="finalpoints">Points to display.</param>
		public virtual void RefreshPoints(float finalpoints)
		{
			if (PointsText!=null)
			{ PointsText.text = ((int)finalpoints).ToString(); }
		}

		public void DisplayLeaderboardUI()
		{
			GameStats.instance.ShowLeaderboard ();
		}

		public virtual void ResetScore()
		{
			SingleHighScoreManager.ResetHighScore ();
		}

		public void ShowGameOverScreen()
		{
			GameOverScreen.SetActive (true);

			// The text and music changes happen only when the child is found. An object named
			// BGMusic with an AudioSource must then exist.
			if(GameOverScreen.transform.Find ("GameOverScreenText") != null) {
				Text scoreText = GameOverScreen.transform.Find ("GameOverScreenText").GetComponent<Text> ();
				scoreText.text = "GAME OVER\n" +
					"YOUR SCORE : " + Mathf.Round (GameManager.Instance.Points);
				
				var gameMusic = GameObject.Find ("BGMusic").GetComponent<AudioSource> ();
				gameMusic.volume = 0.3f;
			}
		}

		/// <summary>
		/// Accumulates totals, so it should run once per finished run.
		/// </summary>
		public void ShowPlayerStats()
		{
			int finalpoints = Mathf.RoundToInt(GameManager.Instance.Points);
			ScoreText.text = finalpoints.ToString();

			// The saved total is loaded first, since this manager is built anew with every run.
			totalpoints = PlayerPrefs.GetInt ("totalpoints") + finalpoints;
			PlayerPrefs.SetInt ("totalpoints", totalpoints);

			// The high score must be saved before it is read back for display.
			SingleHighScoreManager.SaveNewHighScore (finalpoints);
			HighScoreText.text = PlayerPrefs.GetFloat ("highscore").ToString();

			CurrentCoinsText.text = GameLogicController.Coin.ToString();

			// For example, finaltotalcoins 1200 plus a run's Coin of 35 gives 1235. That value is
			// saved and also written back to the static field so the next run adds on top of it.
			totalcoinscollected = GameLogicController.finaltotalcoins + GameLogicController.Coin;
			PlayerPrefs.SetInt ("finaltotalcoins", totalcoinscollected);
			GameLogicController.finaltotalcoins = totalcoinscollected;
			TotalCoinsText.text = PlayerPrefs.GetInt ("finaltotalcoins").ToString();

			// This run becomes session 1; older sessions move down one place and the eleventh is
			// dropped.
			for (int session = 10; session > 1; session--) {
				PlayerPrefs.SetInt ("TotalCoin" + session, PlayerPrefs.GetInt ("TotalCoin" + (session - 1)));
				PlayerPrefs.SetInt ("TotalDistance" + session, PlayerPrefs.GetInt ("TotalDistance" + (session - 1)));
				PlayerPrefs.SetInt ("TotalTime" + session, PlayerPrefs.GetInt ("TotalTime" + (session - 1)));
			}
			PlayerPrefs.SetInt ("TotalCoin1", GameLogicController.Coin);
			PlayerPrefs.SetInt ("TotalDistance1", (int)LevelManager.Instance.DistanceTraveled);
			PlayerPrefs.SetInt ("TotalTime1", (int)Time.timeSinceLevelLoad);

			// Writes to disk before the network call, so the totals persist even if the post
			// fails.
			PlayerPrefs.Save ();

			GameStats.instance.SubmitLeaderboardScore ();
		}

		/// <summary>
		/// On enable, we start listening for the game start event
		/// </summary>
		protected virtual void OnEnable()
		{
			EventManager.StartListening("GameStart", OnGameStart);
		}

		/// <summary>
		/// On disable, we stop listening for the game start event
		/// </summary>
		protected virtual void OnDisable()
		{
			EventManager.StopListening("GameStart", OnGameStart);
		}
	}
}
