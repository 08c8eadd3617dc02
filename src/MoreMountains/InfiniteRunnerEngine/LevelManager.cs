using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// Runs the level: picks the character that plays, moves the level at a speed that grows while
	/// the game is in progress, and tracks the distance travelled.
	/// </summary>
	public class LevelManager : MonoBehaviour
	{
		/// the three characters, in the order SelectCharacter saves them (0, 1, 2)
		public PlayableCharacter[] PlayableCharacters;
		/// the speed the level starts at
		public float InitialSpeed = 10f;
		/// how much the speed grows each second while the game is in progress
		public float SpeedAcceleration = 0.5f;

		public float CurrentSpeed { get; protected set; }
		public float DistanceTraveled { get; protected set; }

		public static LevelManager Instance { get; protected set; }

		/// <summary>
		/// The saved character is switched on before any Start runs, so the scripts that look for
		/// the "Player" tag find it.
		/// </summary>
		protected virtual void Awake()
		{
			Instance = this;
			int selected = PlayerPrefs.GetInt("Character");
			for (int i = 0; i < PlayableCharacters.Length; i++)
			{
				PlayableCharacters[i].gameObject.SetActive(i == selected);
			}
		}

		protected virtual void Start()
		{
			CurrentSpeed = InitialSpeed;
			DistanceTraveled = 0f;
			GameManager.Instance.Reset();
		}

		protected virtual void Update()
		{
			if (GameManager.Instance.Status == GameManager.GameStatus.GameInProgress)
			{
				CurrentSpeed += SpeedAcceleration * Time.deltaTime;
				DistanceTraveled += CurrentSpeed * Time.deltaTime;
			}
		}

		/// <summary>
		/// Halts the level; the tutorials resume it with AddSpeed.
		/// </summary>
		public virtual void StopSpeed()
		{
			CurrentSpeed = 0f;
		}

		/// <summary>
		/// Halts the level, as StopSpeed does.
		/// </summary>
		public virtual void SetSpeed()
		{
			CurrentSpeed = 0f;
		}

		public virtual void AddSpeed(float speedAdded)
		{
			CurrentSpeed += speedAdded;
		}

		/// <summary>
		/// Removes the character; when no life is left the game-over screen ends the game.
		/// </summary>
		public virtual void KillCharacter(PlayableCharacter character)
		{
			Destroy(character.gameObject);
			GameManager.Instance.LoseLives();
			if (GameManager.Instance.CurrentLives <= 0)
			{
				GUIManager.Instance.SetGameOverScreen(true);
			}
		}
	}
}
