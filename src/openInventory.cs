using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class openInventory : MonoBehaviour
{
	void OnClick()
	{
		activateMe();
	}

	/// <summary>
	/// Opens the window of this HUD button, with current values, and pauses. The hero stays locked
	/// until a close button sets him active again.
	/// </summary>
	public void activateMe()
	{
		calculatrice myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
		string window = "statistics";
		if (gameObject.name == "BUTTON_BACKPACK") window = "inventory";
		else if (gameObject.name == "BUTTON_SPELLBOOK") window = "skills";
		else if (gameObject.name == "BUTTON_QUESTS") window = "story";
		myCalc.hideWindow("all");
		myCalc.showWindow(window);
		myCalc.refreshPanels();
		myCalc.Hero.currentState = playerState.m_Locked;
		Time.timeScale = 0;
	}
}
