/*
 * Minimap on/off toggle that keeps its state in PlayerPrefs key mmActive, where 0 means shown and
 * 1 hidden, and copies it to calculatrice.activeMap.
 */
using UnityEngine;
using KGFUtils.Settings;


[AddComponentMenu ("NGUI/Interaction/Button Activate")]
public class buttonMap : MonoBehaviour
{
	private calculatrice myCalc;
	private KGFMapSystem minimap;
	private GameObject confirmWindows;
	
	void Start() 
	{
		myCalc = GameObject.Find ("Calculatrice").GetComponent < calculatrice > ();
		minimap = GameObject.Find ("KGFMapSystem").GetComponent < KGFMapSystem > ();
		// A missing key reads as 0, so the sprite shows on; the minimap itself is not switched
		// here.
		if (PlayerPrefs.GetInt("mmActive") == 0)
			gameObject.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_on";
	}
	
	void OnClick() 
	{
		int myVar = PlayerPrefs.GetInt("mmActive");
		if (myVar == 1){
			myVar = 0;
			minimap.SetMinimapEnabled(true);
			gameObject.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_on";
		} else {
			myVar = 1;
			minimap.SetMinimapEnabled(false);
			gameObject.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
		}
		PlayerPrefs.SetInt("mmActive", myVar);
		myCalc.activeMap = myVar;
		// Writes preferences to disk now rather than only when the application quits.
		PlayerPrefs.Save();
	}
}
