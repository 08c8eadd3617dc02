using UnityEngine;

/// <summary>
/// Spawnable object with its probability range.
/// </summary>
[System.Serializable]
public class Spawn {
	/// <summary>
	/// Prefab and probability bounds for one obstacle entry.
	/// </summary>
	public GameObject spawnObject;
	public int minprobabilityrange;
	public int maxprobabilityrange;
}
