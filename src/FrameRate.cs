/*
 * Counts Update calls in windows of about one second of level time. It shows the last finished
 * window's count in the Text named "FPS" and looks that Text up again each frame while it is
 * missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameRate : MonoBehaviour 
{
	float timeA;
	public int fps;
	public int lastFPS;
	Text FPSTextBox;	
	void Start ()
	{
	    timeA = Time.timeSinceLevelLoad;
		FPSTextBox = GameObject.Find ("FPS").GetComponent<Text> ();
	}
	void Update ()
	{
		  if (FPSTextBox == null) {
			FPSTextBox = GameObject.Find ("FPS").GetComponent<Text> ();
		}
			if (FPSTextBox != null) {
				FPSTextBox.text = "FPS " + lastFPS.ToString ();
			}
	    if (Time.timeSinceLevelLoad - timeA <= 1)
	    {
	        fps++;
	    }
	    else
	    {
	        // The +1 counts the frame that closes the window, because that frame takes this branch
	        // and does not increment. For example, 59 increments followed by this frame give 60.
	        lastFPS= fps + 1;
	        timeA = Time.timeSinceLevelLoad;
	        fps = 0;
	    }

	}
}
