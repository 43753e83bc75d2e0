/*
 * Quits the application as soon as the button goes down, not on release.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]

public class quitbutton : MonoBehaviour {
	

	void OnPress(bool isDown)
	{			
		if (isDown)
		{
			Application.Quit();
		}			
	}
}
