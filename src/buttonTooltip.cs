/*
 * Shows a stat tooltip when its button is clicked. A click toggles the shared Infobulle object
 * between a spot 57 units above this button and x -3000, then writes text into infobulle_label
 * chosen by value. Values 1 to 10 derive figures from the calculatrice's base or bonus stats, 11
 * to 14 show fixed per-point figures, and 15 and 16 show armor and resistance. The label is
 * rewritten even when the click hides the tooltip.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class buttonTooltip : MonoBehaviour
{
	private calculatrice myCalc;
	
	/// <summary>
	/// Picks the tooltip text. Values outside 1 to 16 only move the tooltip.
	/// </summary>
	public int value;
	private GameObject confirmWindows;

	// Use this for initialization
	void Start ()
	{
		myCalc			= GameObject.Find("Calculatrice").GetComponent<calculatrice>();  	// on récupère le script calculatrice
	}
	
	void OnClick()
	{
		Transform current = this.transform;
		// Exact Vector3 equality: a second click on the same button hides the tooltip, while a
		// click on another button moves it there.
		if (GameObject.Find("Infobulle").transform.localPosition == new Vector3(current.localPosition.x, current.localPosition.y + 57, 0)) GameObject.Find("Infobulle").transform.localPosition = new Vector3(-3000, 0, 0); 
		else GameObject.Find("Infobulle").transform.localPosition = new Vector3(current.localPosition.x, current.localPosition.y + 57, 0);
		
		int bonus;
		
		if (value == 1)
		{
			// VIT 75 gives floor(2.5) = 2, so "2/sec". Any VIT under 30 floors to 0 and is raised
			// to 0.5.
			float regenHP = Mathf.Floor(myCalc.PlayerVIT/30f);
			if (regenHP < 0.5f) regenHP = 0.5f;
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = "Regen HP : " + regenHP + "/sec.";		
		}
		else if (value == 2)
		{
			float regenMP = Mathf.Floor(myCalc.PlayerINT/30f);
			if (regenMP < 0.5f) regenMP = 0.5f;
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = "Regen MP : " + regenMP + "/sec.";		
		}
		
		else if (value == 3) 
		{
			// STR 20 gives floor(15 × 1.4) = 21. STR under 5 goes negative and is clamped to 0.
			bonus = (int)Mathf.Floor((myCalc.PlayerSTR-5)*1.4f); if (bonus < 0) bonus = 0;
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_DMG") + " +" + bonus;		
		}
		else if (value == 4) 
		{
			bonus = (int)Mathf.Floor((myCalc.PlayerBonusSTR-5)*1.4f);  if (bonus < 0) bonus = 0;
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_DMG") + " +" + bonus + "";
		}
		else if (value == 5) 
		{
			// INT 35 gives damage floor(30 × 1.1) = 33 and MP floor(35 / 15) = 2. MP is never
			// shown below 1.
			bonus = (int)Mathf.Floor((myCalc.PlayerINT-5)*1.1f); if (bonus < 0) bonus = 0;
			int bonus2 = (int)Mathf.Floor(myCalc.PlayerINT/15f); if (bonus2 < 1) bonus2 = 1;
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_DMG") + " +" + bonus + " " + Localization.instance.Get("STATS_MP") + " +" + bonus2;		
		}
		else if (value == 6) 
		{
			bonus = (int)Mathf.Floor((myCalc.PlayerBonusINT-5)*1.1f); if (bonus < 0) bonus = 0;
			int bonus2 = (int)Mathf.Floor(myCalc.PlayerBonusINT/15f); if (bonus2 < 1) bonus2 = 1;
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_DMG") + " +" + bonus + "  " + Localization.instance.Get("STATS_MP") + " +" + bonus2;
		}
		else if (value == 7) 
		{
			// DEX 12 gives armor floor(7 × 1.5) = 10 and speed floor(12 / 3 × 4) = 16. Speed has
			// no clamp.
			bonus = (int)Mathf.Floor((myCalc.PlayerDEX-5)*1.5f); 	if (bonus < 0) bonus = 0;
			int bonus2 = (int)Mathf.Floor(myCalc.PlayerDEX/3f*4f);
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_ARMOR") + " +" + bonus + " " + Localization.instance.Get("STATS_SPEED") + " +" + bonus2;
		}
		else if (value == 8) 
		{
			bonus = (int)Mathf.Floor((myCalc.PlayerBonusDEX-5)*1.5f);   if (bonus < 0) bonus = 0;
			int bonus2 = (int)Mathf.Floor(myCalc.PlayerBonusDEX/3f*4f);
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_ARMOR") + " +" + bonus + "  " + Localization.instance.Get("STATS_SPEED") + " +" + bonus2;
		}
		else if (value == 9) 
		{
			// VIT 10 gives resist floor(5 × 1.3) = 6 and HP 30.
			bonus = (int)Mathf.Floor((myCalc.PlayerVIT-5)*1.3f);   if (bonus < 0) bonus = 0;
			int bonus2 = (int)Mathf.Floor(myCalc.PlayerVIT*3);
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_RESIST") + " +" + bonus + " " + Localization.instance.Get("STATS_HP") + " +" + bonus2;
		}
		else if (value == 10) 
		{
			bonus = (int)Mathf.Floor((myCalc.PlayerBonusVIT-5)*1.3f);    if (bonus < 0) bonus = 0;
			int bonus2 = (int)Mathf.Floor(myCalc.PlayerBonusVIT*3);
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_RESIST") + " +" + bonus + "  " + Localization.instance.Get("STATS_HP") + " +" + bonus2;
		}
		else if (value == 11) {bonus = (int)Mathf.Floor(1.4f);    if (bonus < 0) bonus = 0; GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_DMG") + " +" + bonus;  }
		else if (value == 12) 
		{
			bonus = (int)Mathf.Floor(1.1f); if (bonus < 0) bonus = 0;
			// Floors to 0 and is then raised to 1.
			int bonus2 = (int)Mathf.Floor(0.06666667f); if (bonus2 < 1) bonus2 = 1;
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_DMG") + " +" + bonus + " " + Localization.instance.Get("STATS_MP") + " +" + bonus2;		
		}
		else if (value == 13) 
		{
			bonus = (int)Mathf.Floor(1.5f); if (bonus < 0) bonus = 0;
			int bonus2 = (int)Mathf.Floor(1.3333334f);
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_ARMOR") + " +" + bonus + "  " + Localization.instance.Get("STATS_SPEED") + " +" + bonus2;
		}
		else if (value == 14) 
		{
			bonus = (int)Mathf.Floor(1.3f); if (bonus < 0) bonus = 0;
			int bonus2 = 3; 
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_RESIST") + " +" + bonus + " " + Localization.instance.Get("STATS_HP") + " +" + bonus2;
		}
		else if (value == 15) 
		{
			int TotalArmor;
			// on ajoute le bonus de l'armor si le boost est actif
			if (myCalc.BoostArmor == true)
			{				
				// Armor counts armorBoostAmount only while BoostArmor is on.
				TotalArmor = myCalc.PlayerArmor + myCalc.armorBoostAmount;
			}else TotalArmor = myCalc.PlayerArmor;
			
			// TotalArmor/3 is already integer division. Armor 20 shows "-6/-20".
			int res1 = (int)Mathf.Floor(TotalArmor/3);
			bonus = (int)Mathf.Floor(1.3f);    if (bonus < 0) bonus = 0; 
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_DMG") + " -" + res1 + "/-" + TotalArmor;
		}
		else if (value == 16) 
		{
			// Resistance adds the VIT-based bonus from getVitResistBonus to PlayerResist. 30 shows
			// "-10/-30".
			int TotalResist = myCalc.PlayerResist + myCalc.getVitResistBonus(myCalc.PlayerVIT);
			int res1 = (int)Mathf.Floor(TotalResist/3);
			bonus = (int)Mathf.Floor(1.3f);    if (bonus < 0) bonus = 0; 
			GameObject.Find("infobulle_label").GetComponent<UILabel>().text = Localization.instance.Get("STATS_DMG") + " -" + res1 + "/-" + TotalResist;
		}
	}
}
