/*
 * Applies the saved language on start and loads the title scene when pressed down.
 */
using UnityEngine;



[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class button_back: MonoBehaviour
{
	void Start()
	{
		Localization.instance.currentLanguage=PlayerPrefs.GetString("Langue");
	}
	
	void OnPress (bool isDown)
	{
		if (isDown) {
			Application.LoadLevel("title");
		}
	}

}
