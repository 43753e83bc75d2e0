using UnityEngine;

public class ShowXP : MonoBehaviour {

	/// <summary>
	/// Fills the bar with the share of the XP needed for the next level.
	/// </summary>
	public void UpdateXP() {
		calculatrice myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
		GetComponent<UISprite>().fillAmount = (float)myCalc.PlayerXP / myCalc.getNextLevel(myCalc.PlayerLevel);
	}
}
