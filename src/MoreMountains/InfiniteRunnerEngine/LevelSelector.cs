using UnityEngine;
using UnityEngine.SceneManagement;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// Button handlers that reload the level or go back to the main menu.
	/// </summary>
	public class LevelSelector : MonoBehaviour
	{
		public virtual void RestartLevel()
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}

		public virtual void GoToMainMenu()
		{
			SceneManager.LoadScene("MainMenu");
		}
	}
}
