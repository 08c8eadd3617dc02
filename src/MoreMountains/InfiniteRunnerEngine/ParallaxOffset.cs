using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
	/// <summary>
	/// Scrolls a background layer with the level: its offset moves by Speed times the level's speed,
	/// so a Speed of 0 stops it.
	/// </summary>
	public class ParallaxOffset : MonoBehaviour
	{
		public float Speed = 0.01f;
		/// the layer's texture offset, from 0 to 1
		public float Offset;

		protected virtual void Update()
		{
			Offset = (Offset + Speed * LevelManager.Instance.CurrentSpeed * Time.deltaTime) % 1f;
		}
	}
}
