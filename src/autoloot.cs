/*
 * Toggle button for one of four autoloot categories chosen by typeloot 0 to 3, mapped to
 * calculatrice's autoloot_common, autoloot_rares, autoloot_scrolls and autoloot_potions flags.
 * Each click flips that flag, swaps the toggle sprite and saves the flag under AUTOLOOT plus
 * typeloot, such as AUTOLOOT2.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class autoloot : MonoBehaviour
{
	public int typeloot;
	public UISprite background;
	private calculatrice myCalc;
	
	void Start() 
	{
		myCalc = GameObject.Find ("Calculatrice").GetComponent < calculatrice > ();
		int myVar = 0;
		// A missing key reads as 0; only 1 switches the sprite on, and calculatrice's flag is not
		// set here.
		myVar = PlayerPrefs.GetInt("AUTOLOOT"+typeloot);
		if (myVar == 1) {
			background.spriteName = "fantasy_toggle_on";
		}
	}

	void OnClick() 
	{
		// With SOUNDMODE 0, which is also what a missing key reads as, nothing is toggled; the
		// notice box gets this object so its reply comes back to checkRetour.
		if (PlayerPrefs.GetInt("SOUNDMODE") == 0) {
			myCalc.showCloseBox (1, gameObject, Localization.instance.Get ("GAME_SORRY_TITLE"), Localization.instance.Get ("GAME_SORRY_AUTOLOOT"));
			return;
		}
		if (typeloot == 0) {
			if (myCalc.autoloot_common == 0) {
				myCalc.autoloot_common = 1;
				background.spriteName = "fantasy_toggle_on";
			} else {
				myCalc.autoloot_common = 0;
				background.spriteName = "fantasy_toggle_off";
			}	
			PlayerPrefs.SetInt("AUTOLOOT"+typeloot,myCalc.autoloot_common);
		} 
		if (typeloot == 1) {
			if (myCalc.autoloot_rares == 0) {
				myCalc.autoloot_rares = 1;
				background.spriteName = "fantasy_toggle_on";
			} else {
				myCalc.autoloot_rares = 0;
				background.spriteName = "fantasy_toggle_off";
			}	
			PlayerPrefs.SetInt("AUTOLOOT"+typeloot,myCalc.autoloot_rares);
		}
		if (typeloot == 2) {
			if (myCalc.autoloot_scrolls == 0) {
				myCalc.autoloot_scrolls = 1;
				background.spriteName = "fantasy_toggle_on";
			} else {
				myCalc.autoloot_scrolls = 0;
				background.spriteName = "fantasy_toggle_off";
			}	
			PlayerPrefs.SetInt("AUTOLOOT"+typeloot,myCalc.autoloot_scrolls);
		}
		if (typeloot == 3) {
			if (myCalc.autoloot_potions == 0) {
				myCalc.autoloot_potions = 1;
				background.spriteName = "fantasy_toggle_on";
			} else {
				myCalc.autoloot_potions = 0;
				background.spriteName = "fantasy_toggle_off";
			}	
			PlayerPrefs.SetInt("AUTOLOOT"+typeloot,myCalc.autoloot_potions);
		}
	}
	
	/// <summary>
	/// Any reply of 0 or more closes all windows and reopens options; -1 is ignored.
	/// </summary>
	public void checkRetour(int retour) {
		if (retour > -1) {
			myCalc.hideWindow ("all");
			myCalc.showWindow ("options");
		}
	}
}
