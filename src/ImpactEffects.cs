using UnityEngine;

public class ImpactEffects : MonoBehaviour
{
	public Transform PlayerTransform;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// Looked up lazily, so an object tagged "Player" must exist by the first frame.
		if(PlayerTransform == null)
		{
			PlayerTransform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
		}

		// Copies localPosition, so the effect only lines up with the player when both share the
		// same parent space.
		this.transform.localPosition = PlayerTransform.localPosition;
	}
}
