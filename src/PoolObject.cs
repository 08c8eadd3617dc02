using UnityEngine;
using System.Collections;

/// <summary>
/// This script is for the manual enabling and disabling of the items/objects that are
/// getting spawned or removed randomly throughout the run.
/// </summary>
public class PoolObject : MonoBehaviour {

	public GameObject[] Parts;

	#region =================================== OBJECT POOLING ==========================================

	/// <summary>
	/// Defines when the object was last enabled
	/// If the begining of the game, its manual enable.
	/// </summary>
	public void ManualEnable() {
		// Assumes a Collider2D on the object itself.
		GetComponent<Collider2D> ().enabled = true;
		if (GetComponent<MoveForward> () != null)
			GetComponent<MoveForward> ().enabled = true;
		if (GetComponentInChildren<TrailRenderer> () != null) {
			GetComponentInChildren<TrailRenderer> ().enabled = true;
		}

		if (Parts.Length > 0) {			
			// Two seconds divided across the parts, held between 0.025 and 0.25; 4 parts give
			// 0.25, 40 give 0.05.
			var d = Mathf.Clamp (2f / Parts.Length, 0.025f, 0.25f); //calculated delay time
			StartCoroutine (activate(d));
		}

	}
	/// <summary>
	/// Activatings the part one by one (chunk generation)
	/// </summary>
	/// <returns>The full generation.</returns>
	private IEnumerator activate(float delay){
		// One part is switched per frame to spread activation cost; the delay argument is not
		// used.
		foreach (GameObject part in Parts) { 
			part.SetActive(true);
			yield return null;
		}
	}

	/// <summary>
	/// Defines when the object was last disabled
	/// in order to recycle and gives up its pool value
	/// to other object.
	/// </summary>
	public void ManualDisable() {		
		GetComponent<Collider2D> ().enabled = false;
		if (GetComponent<MoveForward> () != null) {
			GetComponent<MoveForward> ().enabled = false;
		}

		if (Parts.Length > 0) {			
			var d = Mathf.Clamp (2f / Parts.Length, 0.025f, 0.25f); //calculated delay time
			StartCoroutine (deactivate(d));
		}
	}
	/// <summary>
	/// Deactivatings the part one by one (chunk deletion).
	/// </summary>
	/// <returns>The full deletion.</returns>
	private IEnumerator deactivate(float delay){
		// Parts switch off one per frame, mirroring activation.
		foreach (GameObject part in Parts) { 
			part.SetActive(false);
			yield return null;
		}
	}

	#endregion


}
