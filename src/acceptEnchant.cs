/*
 * Runs a gem enchant panel that raises an item's LEVEL toward a cap of 40 and grows the stats the
 * item already has. tryToEnchant stores the item and a gem count in itemToEnchant and
 * nombreEnchant, lowers the count when fewer gems already reach 40, sets the GEM_MINUS, GEM_PLUS
 * and enchant buttons and the price label, then previews the result through afficheInfos. A click
 * on this object's button either only plays a sound or applies the enchant in changeStuff, which
 * spends the gems, clears both fields and refreshes calculatrice's panels. Because changeStuff
 * sets itemToEnchant to null, a new tryToEnchant call must come before each click.
 */
using UnityEngine;
using KGFUtils.Settings;

public class acceptEnchant : MonoBehaviour {

	/// <summary>
	/// Item being previewed; set by tryToEnchant, read by buttonChangeGems and set to null by
	/// changeStuff.
	/// </summary>
	public GameObject itemToEnchant;
	/// <summary>
	/// Gem count currently offered and shown as the price; 0 after a completed enchant.
	/// </summary>
	public int nombreEnchant = 0;
	private calculatrice myCalc;
	private characterControl Hero;
	// Use this for initialization
	void Start () {
		Hero = GameObject.Find ("Hero").GetComponent <characterControl>();
		myCalc = GameObject.Find ("Calculatrice").GetComponent <calculatrice>();
	}
	
	/// <summary>
	/// Entry point for each new preview; buttonChangeGems calls it again with the count one lower
	/// or higher, and the loop below may still lower the count it was given.
	/// </summary>
	public void tryToEnchant(GameObject item, int nombre) {
		nombreEnchant = nombre;
		itemToEnchant = item;
		itemStuff stuff = itemToEnchant.GetComponent <itemStuff>();

		int boost = 0;
		int levelGain = 0;
		// Steps through gem counts 0..nombre. If some count above zero lands the item exactly on
		// level 40, the price is cut to that count. levelGain keeps the value of the last
		// count tried.
		for (int x=0 ; x < nombre+1 ; x++) {
			// Example: LEVEL 20, quality 0, 10 gems gives boost ceil(10*0.5*1)=5 and levelGain
			// ceil(5/1.5)=4. At least one boost is always granted.
			boost = Mathf.CeilToInt(x * (1f - stuff.LEVEL / 40f) * (1f - stuff.quality / 4f));
			if (boost < 1) {
				boost = 1;
			}
			levelGain = Mathf.CeilToInt(boost/1.5f);
			if (stuff.LEVEL + levelGain == 40 && x>0) {
				nombreEnchant = x;
				break;
			}
		}

		// The minus button needs a count above 1 and at least ceil(LEVEL/3); at LEVEL 20 that
		// floor is 7 gems.
		if (nombreEnchant > 1 && nombreEnchant >= Mathf.CeilToInt(stuff.LEVEL/3f)) {
			GameObject.Find("GEM_MINUS").GetComponent<UIButton>().isEnabled = true;
		} else {
			GameObject.Find("GEM_MINUS").GetComponent<UIButton>().isEnabled = false;
		}

		// levelGain here comes from the last count the loop tried, so when the loop stopped on an
		// exact level 40 the plus button is turned off.
		if (nombreEnchant < myCalc.PlayerGems && (stuff.LEVEL + levelGain) < 40) {
			GameObject.Find("GEM_PLUS").GetComponent<UIButton>().isEnabled = true;
		} else {
			GameObject.Find("GEM_PLUS").GetComponent<UIButton>().isEnabled = false;
		}

		GameObject.Find("ButtonEnchant").GetComponent<UIButton>().isEnabled = false;

		GameObject.Find ("GEM_PRICE").GetComponent<UILabel>().text = nombreEnchant+""; 

		// The accept button needs a count above zero that the player can pay for.
		if (myCalc.PlayerGems < nombreEnchant || nombreEnchant == 0) {
			gameObject.GetComponent<UIButton>().isEnabled = false;
		} else {
			gameObject.GetComponent<UIButton>().isEnabled = true;
		}
		
		if (nombreEnchant == 0) {
			GameObject.Find("UPGRADE_RESULT").GetComponent<UILabel>().text = "--";
		} else {
			afficheInfos(stuff, nombreEnchant);
		}
	}
	
	/// <summary>
	/// stuffPosition above 0 only plays sound 6 and changes nothing; 0 plays sound 56 and applies
	/// the enchant.
	/// </summary>
	void OnClick() {
		if (itemToEnchant.GetComponent <itemStuff>().stuffPosition > 0) {
			Hero.PlaySound(6);
		} else {
			Hero.PlaySound(56);
			changeStuff ();
		}
		
	}
	public void changeStuff() {
		itemStuff stuff = itemToEnchant.GetComponent <itemStuff>();
		// Same boost formula and clamp as tryToEnchant and afficheInfos, fed with the stored
		// count.
		int boost = Mathf.CeilToInt(nombreEnchant * (1f - stuff.LEVEL / 40f) * (1f - stuff.quality / 4f));
		if (boost < 1) {
			boost = 1;
		}
		// Quality picks the stat multiplier: 1.4 for quality 1, 1.6 for quality 2, and 1.2 for 0
		// or any other value.
		float factor = 1.2f;
		if (stuff.quality == 1) {
			factor = 1.4f;
		}
		if (stuff.quality == 2) {
			factor = 1.6f;
		}
		int levelGain = Mathf.CeilToInt(boost/1.5f);
		stuff.LEVEL += levelGain;
		if (stuff.LEVEL > 40) {
			levelGain = 40-stuff.LEVEL;
			stuff.LEVEL = 40;
		}

		// Damage is rebuilt from the new level only for items that already deal damage, through
		// calculatrice's getWeapon methods.
		if (stuff.DMGMin > 0) {
			stuff.DMGMin = myCalc.getWeaponMinDamage (stuff.LEVEL, stuff.quality, stuff.family);
			stuff.DMGMax = myCalc.getWeaponMaxDamage (stuff.LEVEL, stuff.quality, stuff.family);
		}
		// Only stats the item already has grow. Example: levelGain 4, quality 1 gives STR
		// +ceil(5.6)=6, ARMOR +ceil(6.72)=7 and HP +ceil(22.4)=23.
		if (stuff.STR > 0) {
			stuff.STR+= Mathf.CeilToInt (levelGain * factor);
		}
		if (stuff.DEX > 0) {
			stuff.DEX+= Mathf.CeilToInt (levelGain * factor);
		}
		if (stuff.INT > 0) {
			stuff.INT+= Mathf.CeilToInt (levelGain * factor);
		}
		if (stuff.VIT > 0) {
			stuff.VIT+= Mathf.CeilToInt (levelGain * factor);
		}
		if (stuff.ARMOR > 0) {
			stuff.ARMOR+= Mathf.CeilToInt (levelGain * factor * 1.2f);
		}
		if (stuff.RESIST > 0) {
			stuff.RESIST+= Mathf.CeilToInt (levelGain * factor * 1.2f);
		}
		if (stuff.HP > 0) {
			stuff.HP+= Mathf.CeilToInt (levelGain * factor * 4f);
		}
		if (stuff.MP > 0) {
			stuff.MP+= Mathf.CeilToInt (levelGain * factor * 4f);
		}

		// Clears the preview labels and turns off the enchant controls until the next
		// tryToEnchant.
		GameObject.Find("FALSE_UPGRADE").GetComponent<UISprite>().enabled = false;
		GameObject.Find("ButtonEnchant").GetComponent<UIButton>().isEnabled = false;
		GameObject.Find("UPGRADE_RESULT").GetComponent<UILabel>().text = "";
		GameObject.Find("GEM_PRICE").GetComponent<UILabel>().text = "--"; GameObject.Find("GEM_MINUS").GetComponent<UIButton>().isEnabled = false;
		GameObject.Find("GEM_PLUS").GetComponent<UIButton>().isEnabled = false;
		// Gems are spent before nombreEnchant is zeroed two lines below; swapping these would
		// charge nothing.
		myCalc.PlayerGems -= nombreEnchant;
		itemToEnchant = null;
		nombreEnchant = 0;
		myCalc.refreshPanels();
		// Refreshes the item's own stat label through calculatrice's afficheInfos with 0, not
		// through this class's preview method.
		stuff.myStats.text = myCalc.afficheInfos(stuff,0);
	}
	
	/// <summary>
	/// Builds the preview text for the item as it would be after spending nombre gems, using the
	/// same boost, level gain and factors as changeStuff, and writes it to UPGRADE_RESULT without
	/// changing the item. Example: LEVEL 10, quality 2, 8 gems gives boost ceil(8*0.75*0.5)=3,
	/// levelGain 2 and factor 1.6, so STR +4, ARMOR +ceil(3.84)=4 and HP +ceil(12.8)=13.
	/// </summary>
	public void afficheInfos(itemStuff stuff, int nombre) {
		int boost = Mathf.CeilToInt(nombre * (1f - stuff.LEVEL / 40f) * (1f - stuff.quality / 4f));
		if (boost < 1) {
			boost = 1;
		}
		int levelGain = Mathf.CeilToInt(boost/1.5f);
		
		float factor = 1.2f;
		if (stuff.quality == 1) {
			factor = 1.4f;
		}
		if (stuff.quality == 2) {
			factor = 1.6f;
		}
		
		string text = "";
		// The name's color tag follows quality 0, 1 or 2; any other quality gets no tag.
		if (stuff.quality == 0) {
			text = "[DEDEDE]";
		} else if (stuff.quality == 1) {
			text = "[4169E1]";
		} else if (stuff.quality == 2) {
			text = "[FFD700]";
		}
		text = text + stuff.stuffName + "\r\n";

		// The level line appears only for families below 20 or from 31 to 199; families above 100
		// label it as the required level, the rest as the actual level.
		if (stuff.family < 20 || (stuff.family > 30 && stuff.family < 200)) {
			if (stuff.family > 100) {
				text = text + "[FFD700]" + Localization.instance.Get ("GAME_REQUIRED_LEVEL") + " ";
			} else {
				text = text + "[FFD700]" + Localization.instance.Get ("GAME_ACTUAL_LEVEL") + " ";
			}
			// The previewed level turns red when it would exceed the player's level.
			if ((stuff.LEVEL+levelGain) <= myCalc.PlayerLevel) {
				text += "[4169E1]";
			} else {
				text += "[FF0000]";
			}
			text = text + (stuff.LEVEL + levelGain) + "\r\n";
		} 
		
		if (stuff.DMGMin > 0) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("GAME_DMG") + " [FFD700]" + myCalc.getWeaponMinDamage(stuff.LEVEL+levelGain, stuff.quality, stuff.family) + "-" + myCalc.getWeaponMaxDamage(stuff.LEVEL+levelGain, stuff.quality, stuff.family) + "\r\n";
		}
		
		// Each stat line shows the grown value, in gold when the current stat is above 10 and in
		// blue from 1 to 10; stats at 0 are left out.
		if (stuff.STR > 10) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_STR") + " [FFD700]" + (stuff.STR+Mathf.CeilToInt (levelGain*factor)) + "\r\n";
		} else if (stuff.STR > 0) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_STR") + " [4169E1]" + (stuff.STR+Mathf.CeilToInt (levelGain*factor)) + "\r\n";
		}
		if (stuff.DEX > 10) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_DEX") + " [FFD700]" + (stuff.DEX+Mathf.CeilToInt (levelGain*factor)) + "\r\n";
		} else if (stuff.DEX > 0) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_DEX") + " [4169E1]" + (stuff.DEX+Mathf.CeilToInt (levelGain*factor)) + "\r\n";
		}
		if (stuff.INT > 10) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_INT") + " [FFD700]" + (stuff.INT+Mathf.CeilToInt (levelGain*factor)) + "\r\n";
		} else if (stuff.INT > 0) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_INT") + " [4169E1]" + (stuff.INT+Mathf.CeilToInt (levelGain*factor)) + "\r\n";
		}
		if (stuff.VIT > 10) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_VIT") + " [FFD700]" + (stuff.VIT+Mathf.CeilToInt (levelGain*factor)) + "\r\n";
		} else if (stuff.VIT > 0) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_VIT") + " [4169E1]" + (stuff.VIT+Mathf.CeilToInt (levelGain*factor)) + "\r\n";
		}
		if (stuff.ARMOR > 10) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_ARMOR") + " [FFD700]" + (stuff.ARMOR+Mathf.CeilToInt (levelGain*factor*1.2f)) + "\r\n";
		} else if (stuff.ARMOR > 0) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_ARMOR") + " [4169E1]" + (stuff.ARMOR+Mathf.CeilToInt (levelGain*factor*1.2f)) + "\r\n";
		}
		if (stuff.RESIST > 10) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_RESIST") + " [FFD700]" + (stuff.RESIST+Mathf.CeilToInt (levelGain*factor*1.2f)) + "\r\n";
		} else if (stuff.RESIST > 0) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_RESIST") + " [4169E1]" + (stuff.RESIST+Mathf.CeilToInt (levelGain*factor*1.2f)) + "\r\n";
		}
		if (stuff.HP > 10) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_HP") + " [FFD700]" + (stuff.HP+Mathf.CeilToInt (levelGain*factor*4)) + "\r\n";
		} else if (stuff.HP > 0) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_HP") + " [4169E1]" + (stuff.HP+Mathf.CeilToInt (levelGain*factor*4)) + "\r\n";
		}
		if (stuff.MP > 10) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_MP") + " [FFD700]" + (stuff.MP+Mathf.CeilToInt (levelGain*factor*4)) + "\r\n";
		} else if (stuff.MP > 0) {
			text = text + "[FFFFFF]" + Localization.instance.Get ("STATS_MP") + " [4169E1]" + (stuff.MP+Mathf.CeilToInt (levelGain*factor*4)) + "\r\n";
		}
		GameObject.Find("UPGRADE_RESULT").GetComponent<UILabel>().text = Localization.instance.Get ("NEW_ITEM") + text;
	}
	

}
