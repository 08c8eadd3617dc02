using UnityEngine;

/// <summary>
/// Placeholder component with empty lifecycle methods.
/// </summary>
public class PlayerZoom : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
