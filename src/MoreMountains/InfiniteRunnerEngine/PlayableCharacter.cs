using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// The character that is playing; only the one LevelManager switches on wakes.
	/// </summary>
	public class PlayableCharacter : MonoBehaviour
	{
		public static PlayableCharacter pcinstance;

		protected Rigidbody2D _rigidbody;

		/// true while the character rests on the road
		public bool IsTouchingGround
		{
			get { return _rigidbody.IsTouchingLayers(); }
		}

		protected virtual void Awake()
		{
			pcinstance = this;
			_rigidbody = GetComponent<Rigidbody2D>();
		}
	}
}
