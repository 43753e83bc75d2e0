/*
 * Moves one stat point: skill 1 to 4 picks STR, DEX, INT or VIT, sens is added to both the
 * affected and the base value of that stat, the available points change by -sens, and
 * calculatrice's panels refresh.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class buttonChangeSkill : MonoBehaviour {

	public int sens;
	public int skill;
	private calculatrice myCalc;
	
	// Use this for initialization
	void Start () {
		myCalc = GameObject.Find ("Calculatrice").GetComponent <calculatrice>();
	}
	
	void OnClick() {
		if (skill == 1) {
			myCalc.PlayerAffectedSTR += sens;
			myCalc.PlayerSTR += sens;
		}
		if (skill == 2) {
			myCalc.PlayerAffectedDEX += sens;
			myCalc.PlayerDEX += sens;
		}
		if (skill == 3) {
			myCalc.PlayerAffectedINT += sens;
			myCalc.PlayerINT += sens;
			// Each INT step is worth 3 MP, added or removed by the sign of sens.
			if (sens > 0) {
				myCalc.PlayerMP += 3;
			} else {
				myCalc.PlayerMP -= 3;
			}
		}
		if (skill == 4) {
			myCalc.PlayerAffectedVIT += sens;
			myCalc.PlayerVIT += sens;
			// Example: sens 1 gives VIT +1, HP +3 and one available point fewer.
			if (sens > 0) {
				myCalc.PlayerHP += 3;
			} else {
				myCalc.PlayerHP -= 3;
			}
		}
		myCalc.PlayerAvailablePoints += -sens;
		myCalc.refreshPanels();
	}

}
