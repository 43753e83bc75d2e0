/*
 * Resets the enchant panel on click: hides FALSE_UPGRADE, disables the enchant and gem plus/minus
 * buttons, clears the result, shows "--" as the gem price and plays sound 55.
 */
using UnityEngine;

public class cancelEnchant : MonoBehaviour {

	private characterControl hero;
	

	// Use this for initialization
	void Start () 
	{
		hero			= GameObject.Find("Hero").GetComponent<characterControl>();    	// on récupère le script hero
	}

	void OnClick()
	{
		GameObject.Find("FALSE_UPGRADE").GetComponent<UISprite>().enabled 		= false;
		GameObject.Find("ButtonEnchant").GetComponent<UIButton>().isEnabled 	= false;
		
		GameObject.Find("UPGRADE_RESULT").GetComponent<UILabel>().text 			= string.Empty;
		GameObject.Find("GEM_PRICE").GetComponent<UILabel>().text 				= "--";
			
		GameObject.Find("GEM_MINUS").GetComponent<UIButton>().isEnabled 		= false;
		GameObject.Find("GEM_PLUS").GetComponent<UIButton>().isEnabled 			= false;
		
		hero.PlaySound(55);
	}
}
