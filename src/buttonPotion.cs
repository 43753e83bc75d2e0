using UnityEngine;

/// <summary>
/// A HUD potion button: number 1 drinks a health potion, 2 a mana potion. A potion is spent while
/// one is left and fills the hero's HP (MP) to its maximum. With the pad connected and the hero
/// free, the pad's potion button drinks too, as the quick-slot buttons read the pad's spell buttons.
/// </summary>
public class buttonPotion : MonoBehaviour {
	public int number;
	calculatrice myCalc;
	characterControl heroControl;

	void Start () {
		myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
		heroControl = GameObject.Find("Hero").GetComponent<characterControl>();
	}

	void Update () {
		if (heroControl.isConnectedMoga && heroControl.currentState == playerState.m_Active) {
			if (number == 1 && heroControl.joypotion1) {
				heroControl.joypotion1 = false;
				OnClick();
			} else if (number == 2 && heroControl.joypotion2) {
				heroControl.joypotion2 = false;
				OnClick();
			}
		}
	}

	void OnClick () {
		if (number == 1 && myCalc.PotionHP > 0) {
			myCalc.PotionHP--;
			myCalc.CurrentPlayerHP = myCalc.PlayerHP;
		} else if (number == 2 && myCalc.PotionMP > 0) {
			myCalc.PotionMP--;
			myCalc.CurrentPlayerMP = myCalc.PlayerMP;
		} else return;
		myCalc.refreshPanels();
	}
}
