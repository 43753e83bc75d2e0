/*
 * Plus or minus button that re-runs acceptEnchant.tryToEnchant on the same item with one gem fewer
 * (sens -1) or one more (any other sens).
 */
using UnityEngine;

public class buttonChangeGems : MonoBehaviour {

	public int sens;
	private calculatrice myCalc;
	private acceptEnchant buttonEnchant;
	
	// Use this for initialization
	void Start () {
		buttonEnchant = GameObject.Find ("ButtonEnchant").GetComponent <acceptEnchant>();
		myCalc = GameObject.Find ("Calculatrice").GetComponent <calculatrice>();
		gameObject.GetComponent<UIButton>().isEnabled = false;
	}

	void OnClick() {
		if (sens == -1) {
			// The count is never pushed below 1 or above the player's gems here; tryToEnchant may
			// still lower it.
			if (buttonEnchant.nombreEnchant > 1) {
				buttonEnchant.tryToEnchant(buttonEnchant.itemToEnchant,buttonEnchant.nombreEnchant-1);
			}
		} else {
			if (buttonEnchant.nombreEnchant < myCalc.PlayerGems) {
				buttonEnchant.tryToEnchant(buttonEnchant.itemToEnchant,buttonEnchant.nombreEnchant+1);
			}
		}
	}
}
