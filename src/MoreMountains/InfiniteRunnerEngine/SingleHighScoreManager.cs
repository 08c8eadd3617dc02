using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{	
	/// <summary>
	/// Handles saving and retrieving highscores from PlayerPrefs.
	/// </summary>
	public static class SingleHighScoreManager 
	{
		/// <summary>
		/// Returns the current high core if there is one, 0 otherwise
		/// </summary>
		/// <returns>The high score.</returns>
		public static float GetHighScore()
		{
			return PlayerPrefs.GetFloat("highscore", 0);	
		}

		/// <summary>
		/// Checks for a new high core and saves it as needed
		/// </summary>
		/// <returns><c>true</c>, if new high core was saved, <c>false</c> otherwise.</returns>
		/// <param name="newHighscore">New high score.</param>
		public static bool SaveNewHighScore(float newHighscore)
		{
			// Only a strictly greater score is saved, so an equal score returns false and leaves
			// storage unchanged.
			float highscore = GetHighScore();
			if (newHighscore > highscore)
			{
				PlayerPrefs.SetFloat("highscore", newHighscore);
				return true; 
			}
		
			return false;
		}

		public static void ResetHighScore()
		{
			// After deletion GetHighScore falls back to 0; listeners learn of it through the
			// "HighScoreReset" event.
			PlayerPrefs.DeleteKey("highscore");
			EventManager.TriggerEvent("HighScoreReset");
		}
	}
}
