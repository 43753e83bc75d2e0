/*
 * Works out the player's combat numbers from stats and active boosts, fills the merchant's stock,
 * and builds the colored tooltip text for items and spells. Four stat-bonus helpers share one
 * shape, and the damage, speed and min/max damage methods combine them with shared player fields
 * such as PlayerArmor, PlayerResist, PlayerMode and the Boost flags. Several methods write their
 * result into the shared Valeur field before returning it, so Valeur only holds the latest result.
 * afficheInfos reads the item, the player's level, gold, potions and PlayerSpells array, and
 * returns text tagged with bracketed hex color codes and localized strings.
 */
using UnityEngine;

public partial class calculatrice : MonoBehaviour {

	/// <summary>
	/// A skill of 5 or less, including negative values, gives 0. Above that the bonus is
	/// floor((skill-5)*1.5), so a skill of 10 gives 5*1.5 = 7.5, which becomes 7.
	/// </summary>
	public int getDexArmorBonus(int skill){
		if(skill < 6){
			Valeur = 0;
		}
		else{
			Valeur = (int) Mathf.Floor((skill-5) * 1.5f);
		}
		return Valeur;
	}

	/// <summary>
	/// Same threshold as the armor bonus with a factor of 1.4: a skill of 10 gives 7. getMinDMG and
	/// getMaxDMG add this to the weapon's damage.
	/// </summary>
	public int getStrWeaponBonus(int skill){
		if(skill < 6){
			Valeur = 0;
		}
		else{
			Valeur = (int) Mathf.Floor((skill-5) * 1.4f);
		}
		return Valeur;
	}

	/// <summary>
	/// Same threshold with a factor of 1.2: a skill of 10 gives exactly 6.
	/// </summary>
	public int getIntSpellBonus(int skill){
		if(skill < 6){
			Valeur = 0;
		}
		else{
			Valeur = (int) Mathf.Floor((skill-5) * 1.2f);
		}
		return Valeur;
	}

	/// <summary>
	/// Same threshold with a factor of 1.3: a skill of 10 gives 6.5, floored to 6. The magic branch
	/// of getPlayerDamage adds this to PlayerResist.
	/// </summary>
	public int getVitResistBonus(int skill){
		if(skill < 6){
			Valeur = 0;
		}
		else{
			Valeur = (int) Mathf.Floor((skill-5) * 1.3f);
		}
		return Valeur;
	}

	/// <summary>
	/// Returns the damage the player takes from a hit. A random roll has a random share of armor or
	/// resist taken off it, with that share capped. The rest is scaled by PlayerMode and rounded up
	/// to at least 1.
	/// </summary>
	public int getPlayerDamage(int minDamage, int maxDamage, bool isMagic){
		float damage, absorbed;
		if(isMagic){
			// The int overload of Random.Range excludes its upper bound, so the +1 makes maxDamage
			// itself a possible roll.
			damage = Random.Range(minDamage, maxDamage+1);
			absorbed = PlayerResist + getVitResistBonus(PlayerVIT);
			// absorbed is a float, so this uses the float overload, which includes both ends. With
			// 9 points of resist the share falls between 3 and 10.
			absorbed = Random.Range(absorbed/3, absorbed+1);
			// Absorption never takes more than a third of the roll, so at least two thirds of a
			// magic hit always get through.
			if(absorbed > damage/3){
				absorbed = damage/3;
			}
			damage -= absorbed;
		}
		else{
			damage = Random.Range(minDamage, maxDamage+1);
			if(BoostArmor){
				absorbed = PlayerArmor + armorBoostAmount;
			}
			else{
				absorbed = PlayerArmor;
			}
			absorbed = Random.Range(absorbed/3, absorbed+1);
			// Without the armor boost the cap is a third of the roll. With the boost, the else
			// branch allows up to half instead.
			if(!BoostArmor && absorbed > damage/3){
				absorbed = damage/3;
			}
			else if(absorbed > damage/2){
				absorbed = damage/2;
			}
			damage -= absorbed;
		}
		// The multiplier is 1 + PlayerMode/3. For example, a roll of 10 with 3 absorbed leaves 7,
		// and PlayerMode 1 gives 7*1.333 = 9.33, rounded up to 10.
		Valeur = (int) Mathf.Ceil(damage * (1 + PlayerMode/3f));
		// Any result below 2, including zero or negative values after absorption, is returned as
		// 1, so every hit does at least 1.
		if(Valeur < 2){
			Valeur = 1;
		}
		return Valeur;
	}

	/// <summary>
	/// Base speed is floor(DEX/3*4): DEX 10 gives 13. A 20 percent boost then gives ceil(15.6) =
	/// 16, and stun halves that with integer division to 8.
	/// </summary>
	public int getPlayerSpeed(){
		int speed = (int) Mathf.Floor(PlayerDEX/3f * 4);
		if(BoostSpeed){
			speed = (int) Mathf.Ceil(speed * (1 + speedBoostAmount/100f));
		}
		if(isStun){
			speed /= 2;
		}
		return speed;
	}

	/// <summary>
	/// Weapon minimum plus the STR bonus, scaled by the boost percentage and rounded up. For
	/// example, 10 + 7 with a 10 percent boost gives ceil(18.7) = 19.
	/// </summary>
	public int getMinDMG(){
		if(!BoostDamages){ // SI IL N Y A PAS DE BOOST DES DEGATS, PAS BESOIN DE CALCULER
			return PlayerMinDMG + getStrWeaponBonus(PlayerSTR);
		}
		else{
			return (int) Mathf.Ceil((PlayerMinDMG + getStrWeaponBonus(PlayerSTR)) * (1 + damagesBoostAmount/100f));
		}
	}

	/// <summary>
	/// Mirrors getMinDMG for the upper end, so both ends of the range get the same bonus and boost.
	/// </summary>
	public int getMaxDMG(){
		if(!BoostDamages){ // SI IL N Y A PAS DE BOOST DES DEGATS, PAS BESOIN DE CALCULER
			return PlayerMaxDMG + getStrWeaponBonus(PlayerSTR);
		}
		else{
			return (int) Mathf.Ceil((PlayerMaxDMG + getStrWeaponBonus(PlayerSTR)) * (1 + damagesBoostAmount/100f));
		}
	}

	private void GenerateMerchantsStuff(){
	int minLevel, maxLevel;
	// Items are generated within three levels either side of the player, with the floor held at 1.
	// A level-2 player gets items from level 1 to 5.
	minLevel = PlayerLevel - 3;
	if(minLevel < 1){minLevel = 1;}
	maxLevel = PlayerLevel + 3;

		// Equipment and scroll slots run from 1 to 18 and item slots from 1 to 7. Positions start at
		// 1 because the tooltip treats only a merchantPosition above 0 as merchant stock.
		for(int i=1; i<19; i++) // ARMES
		{
			// Eighteen equipment slots, each filled by its own generateItem call using this fixed
			// argument set.
			GameObject item = generateItem(minLevel, maxLevel, -1, 60, 1, 0, -1, -1, -1);
			item.GetComponent<itemStuff>().merchantPosition = i;
			// merchantPosition is assigned before Init is called on every generated item.
			item.GetComponent<itemStuff>().Init();
		}
		for(int i=1; i<19; i++) // SCROLLS
		{
			GameObject item = generateItem(minLevel, maxLevel, 0, 0, 3, 0, -1, -1, -1);
			item.GetComponent<itemStuff>().merchantPosition = i;
			item.GetComponent<itemStuff>().Init();
		}
		// This loop counts from 0 so that 20+i passes seven consecutive values, 20 to 26. The
		// position is shifted by one to keep the item slots at 1 to 7.
		for(int i=0; i<7; i++) // ITEMS
		{
			GameObject item = generateItem(minLevel, maxLevel, 0, 0, 2, 20+i, -1, -1, -1);
			item.GetComponent<itemStuff>().merchantPosition = i + 1;
			item.GetComponent<itemStuff>().Init();
		}
	}

	/// <summary>
	/// Builds the tooltip from up to six sections in order: the quality-colored name, the skill
	/// line with level, the stats, the spell prerequisites, the price, and the potion counts. A
	/// family above 499 throws all of it away for the bare name.
	/// </summary>
	public string afficheInfos(itemStuff stuff, int position){
		string infosText = string.Empty;

			// A quality outside 0 to 2 adds no color tag, so the name is shown in the label's
			// default color.
			if(stuff.quality == 0){ // WHITE
				infosText = "[DEDEDE]";
			}
			else if(stuff.quality == 1){ // BLUE LE 1
				infosText = "[4169E1]";
			}
			else if(stuff.quality == 2){ // YELLOW
				infosText = "[FFD700]";
			}
			infosText += stuff.stuffName;

		UILabel merchantStockText;
		int merchantSpellsAvailable;
			// SPELL INFOS
			if(stuff.family < 20 || stuff.family > 30 && stuff.family < 200){
				// Each block of ten (111-119, 121-129, 131-139, 141-149) gets a class label. Any
				// other family, including round values such as 110 or 120, gets only a separator.
				if (stuff.family > 110 && stuff.family < 120) {
					infosText = infosText + " - [EFEFEF]" + Localization.instance.Get ("SKILLS_MELEE") + "\r\n"; // warrior
				}
				else if(stuff.family > 120 && stuff.family < 130){
					infosText = infosText + " - [EFEFEF]" + Localization.instance.Get ("SKILLS_VOIDMAGE") + "\r\n"; // voidmage
				}
				else if(stuff.family > 130 && stuff.family < 140){
					infosText = infosText + " - [EFEFEF]" + Localization.instance.Get ("SKILLS_RITUALIST") + "\r\n"; // darkmage
				}
				else if(stuff.family > 140 && stuff.family < 150){
					infosText = infosText + " - [EFEFEF]" + Localization.instance.Get ("SKILLS_ELEMENTALIST") + "\r\n"; // natural
				}
				else{
					infosText += " - ";
				}

				// Check required level
                if (stuff.family > 110 && stuff.family < 500)
                {
                    // Inside this section the family is already below 200, so CheckLevel runs here
                    // only for families 111 to 199.
                    stuff.CheckLevel ();
                } // ne pas recalculer le niveau des potions

				// Level requirement
				if(stuff.family > 100){
					infosText = infosText + "[FFD700]" + Localization.instance.Get ("GAME_REQUIRED_LEVEL");
				}
				else{
					infosText = infosText + "[FFD700]" + Localization.instance.Get ("GAME_ACTUAL_LEVEL");
	}
				// The level number takes one color tag when the player meets it and another when
				// the player does not.
				if (stuff.LEVEL <= PlayerLevel) {
					infosText += "[4169E1] ";
	}
	else {
					infosText += "[FF0000] ";
				}
				infosText = infosText + stuff.LEVEL + " ";

				// Spell level
				if(stuff.family > 110 && stuff.family < 500){
					// PlayerSpells is indexed by family minus 100, so family 112 reads slot 12.
					// Three color tiers apply: not learnt (0), 1 to 19, and 20 or more.
					if(PlayerSpells[stuff.family-100] == 0){
						infosText = infosText + " - [EFEFEF]" + Localization.instance.Get ("GAME_CURRENT_LEVEL") + " [4169E1]" + PlayerSpells[stuff.family-100];
					}
					else if(PlayerSpells[stuff.family-100] < 20){
						infosText = infosText + " - [EFEFEF]" + Localization.instance.Get ("GAME_CURRENT_LEVEL") + " [FFD700]" + PlayerSpells[stuff.family-100];
					}
					else{
						infosText = infosText + " - [EFEFEF]" + Localization.instance.Get ("GAME_CURRENT_LEVEL") + " [FF0000]" + PlayerSpells[stuff.family-100];
					}
				}
			}


			// STATS INFOS
			if(stuff.family < 109 || stuff.family > 499){
				// Families 19 to 29 get no line break before their stats.
				if(stuff.family < 19 || stuff.family > 29){
					infosText += "\r\n";
				}
				// LES STATS
				if(stuff.DMGMin > 0){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("GAME_DMG") + " [FFD700]" + stuff.DMGMin + "-" + stuff.DMGMax + "\r\n";
				}
				// Each stat uses the same pattern: above 10 gets one color tag, 1 to 10 gets
				// another, and 0 or below is left out. Every shown stat ends with " - ".
				if(stuff.STR > 10){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_STR") + " [FFD700]" + stuff.STR + " [FFFFFF]- ";
				}
				else if(stuff.STR > 0){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_STR") + " [4169E1]" + stuff.STR + " [FFFFFF]- ";
				}
				if(stuff.DEX > 10){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_DEX") + " [FFD700]" + stuff.DEX + " [FFFFFF]- ";
				}
				else if(stuff.DEX > 0){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_DEX") + " [4169E1]" + stuff.DEX + " [FFFFFF]- ";
				}
				if(stuff.INT > 10){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_INT") + " [FFD700]" + stuff.INT + " [FFFFFF]- ";
				}
				else if(stuff.INT > 0){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_INT") + " [4169E1]" + stuff.INT + " [FFFFFF]- ";
				}
				if(stuff.VIT > 10){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_VIT") + " [FFD700]" + stuff.VIT + " [FFFFFF]- ";
				}
				else if(stuff.VIT > 0){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_VIT") + " [4169E1]" + stuff.VIT + " [FFFFFF]- ";
				}
				if(stuff.ARMOR > 10){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_ARMOR") + " [FFD700]" + stuff.ARMOR + " [FFFFFF]- ";
				}
				else if(stuff.ARMOR > 0){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_ARMOR") + " [4169E1]" + stuff.ARMOR + " [FFFFFF]- ";
				}
				if(stuff.RESIST > 10){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_RESIST") + " [FFD700]" + stuff.RESIST + " [FFFFFF]- ";
				}
				else if(stuff.RESIST > 0){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_RESIST") + " [4169E1]" + stuff.RESIST + " [FFFFFF]- ";
				}
				if(stuff.HP > 10){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_HP") + " [FFD700]" + stuff.HP + " [FFFFFF]- ";
				}
				else if(stuff.HP > 0){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_HP") + " [4169E1]" + stuff.HP + " [FFFFFF]- ";
				}
				if(stuff.MP > 10){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_MP") + " [FFD700]" + stuff.MP + " [FFFFFF]- ";
				}
				else if(stuff.MP > 0){
					infosText = infosText + "[FFFFFF]" + Localization.instance.Get("STATS_MP") + " [4169E1]" + stuff.MP + " [FFFFFF]- ";
				}
			}

			infosText += "\r\n";

			// SPELLS REQUIREMENTS
			if(stuff.family > 110 && stuff.family < 500){
                if (stuff.family != 111 && stuff.family != 121 && stuff.family != 131 && stuff.family != 141)
                {
                    infosText = infosText + "[EFEFEF]" + Localization.instance.Get ("GAME_SPELL_REQUIRED") + " "; // is required to learn this Skill
                }
				// Maps each family to the slot it depends on: 112 uses 11, 113 and 114 use 12, 115
				// uses 14, and 116 and 117 use 15. The color shows whether that slot is above 0.
				if(stuff.family == 112 && PlayerSpells[11] < 1){
					infosText = infosText + "[FF0000]" +  Localization.instance.Get ("SPELL_11") + " - ";
				}
				else if(stuff.family == 112 && PlayerSpells[11] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_11") + " - ";
				}
					else if(stuff.family == 113 && PlayerSpells[12] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_12") + " - ";
				}
				else if(stuff.family == 113 && PlayerSpells[12] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_12") + " - ";
				}
				else if(stuff.family == 114 && PlayerSpells[12] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_12") + " - ";
				}
				else if(stuff.family == 114 && PlayerSpells[12] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_12") + " - ";
				}
					else if(stuff.family == 115 && PlayerSpells[14] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_14") + " - ";
				}
				else if(stuff.family == 115 && PlayerSpells[14] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_14") + " - ";
				}
					else if(stuff.family == 116 && PlayerSpells[15] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_15") + " - ";
				}
				else if(stuff.family == 116 && PlayerSpells[15] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_15") + " - ";
				}
					else if(stuff.family == 117 && PlayerSpells[15] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_15") + " - ";
				}
				else if(stuff.family == 117 && PlayerSpells[15] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_15") + " - ";
				}

				// Same mapping shifted by ten for the 12x group: 122 uses 21, 123 and 124 use 22,
				// 125 uses 24, and 126 and 127 use 25.
				if(stuff.family == 122 && PlayerSpells[21] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_21") + " - ";
				}
				else if(stuff.family == 122 && PlayerSpells[21] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_21") + " - ";
				}
					else if(stuff.family == 123 && PlayerSpells[22] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_22") + " - ";
				}
				else if(stuff.family == 123 && PlayerSpells[22] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_22") + " - ";
				}
				else if(stuff.family == 124 && PlayerSpells[22] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_22") + " - ";
				}
				else if(stuff.family == 124 && PlayerSpells[22] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_22") + " - ";
				}
					else if(stuff.family == 125 && PlayerSpells[24] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_24") + " - ";
				}
				else if(stuff.family == 125 && PlayerSpells[24] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_24") + " - ";
				}
					else if(stuff.family == 126 && PlayerSpells[25] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_25") + " - ";
				}
				else if(stuff.family == 126 && PlayerSpells[25] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_25") + " - ";
				}
					else if(stuff.family == 127 && PlayerSpells[25] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_25") + " - ";
				}
				else if(stuff.family == 127 && PlayerSpells[25]> 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_25") + " - ";
				}

				// The 13x group follows the same pattern with slots 31 to 35.
				if(stuff.family == 132 && PlayerSpells[31] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_31") + " - ";
				}
				else if(stuff.family == 132 && PlayerSpells[31] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_31") + " - ";
				}
					else if(stuff.family == 133 && PlayerSpells[32] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_32") + " - ";
				}
				else if(stuff.family == 133 && PlayerSpells[32] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_32") + " - ";
				}
				else if(stuff.family == 134 && PlayerSpells[32] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_32") + " - ";
				}
				else if(stuff.family == 134 && PlayerSpells[32] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_32") + " - ";
				}
					else if(stuff.family == 135 && PlayerSpells[34] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_34") + " - ";
				}
				else if(stuff.family == 135 && PlayerSpells[34] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_34") + " - ";
				}
					else if(stuff.family == 136 && PlayerSpells[35] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_35") + " - ";
				}
				else if(stuff.family == 136 && PlayerSpells[35] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_35") + " - ";
				}
					else if(stuff.family == 137 && PlayerSpells[35] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_35") + " - ";
				}
				else if(stuff.family == 137 && PlayerSpells[35] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_35") + " - ";
				}

				// The 14x group follows the same pattern with slots 41 to 45.
				if(stuff.family == 142 && PlayerSpells[41] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_41") + " - ";
				}
				else if(stuff.family == 142 && PlayerSpells[41] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_41") + " - ";
				}
					else if(stuff.family == 143 && PlayerSpells[42] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_42") + " - ";
				}
				else if(stuff.family == 143 && PlayerSpells[42] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_42") + " - ";
				}
				else if(stuff.family == 144 && PlayerSpells[42] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_42") + " - ";
				}
				else if(stuff.family == 144 && PlayerSpells[42] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_42") + " - ";
				}
					else if(stuff.family == 145 && PlayerSpells[44] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_44") + " - ";
				}
				else if(stuff.family == 145 && PlayerSpells[44] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_44") + " - ";
				}
					else if(stuff.family == 146 && PlayerSpells[45] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_45") + " - ";
				}
				else if(stuff.family == 146 && PlayerSpells[45] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_45") + " - ";
				}
					else if(stuff.family == 147 && PlayerSpells[45] < 1){
					infosText = infosText + "[FF0000]" + Localization.instance.Get ("SPELL_45") + " - ";
				}
				else if(stuff.family == 147 && PlayerSpells[45] > 0){
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("SPELL_45") + " - ";
				}

				// The availability label is only updated when an object with this exact name
				// exists in the scene. Its text is cleared first, so repeated calls do not stack.
				if(GameObject.Find("SPELLS_MERCHANT_AVAILABILITY")){
					merchantStockText = GameObject.Find("SPELLS_MERCHANT_AVAILABILITY").GetComponent<UILabel>();
					merchantStockText.text = string.Empty;
					// Learnable count is twice the player level minus spells already learnt: level
					// 5 with 7 learnt gives 3. Only exactly 0 gets the separate color tag, so
					// negative counts use the normal one.
					merchantSpellsAvailable = (PlayerLevel * 2) - PlayerSpellsLearnt;
					if(merchantSpellsAvailable == 0){
						merchantStockText.text += "[EFEFEF]" + Localization.instance.Get ("GAME_LEARNABLESPELLS") + " [FF0000]" + merchantSpellsAvailable;
					}
					else{
						merchantStockText.text += "[EFEFEF]" + Localization.instance.Get ("GAME_LEARNABLESPELLS") + " [FFD700]" + merchantSpellsAvailable;
					}
					// A spell at level 20 or more also gets the max marker added to the
					// availability label.
					if(PlayerSpells[stuff.family-100] > 19){
						merchantStockText.text += "[FF1010]" + Localization.instance.Get ("GAME_MAX");
					}
				}
			}

			// PURCHASE/SELLPRICE
			if(stuff.merchantPosition > 0){
				infosText = infosText + "[4169E1]" + Localization.instance.Get ("GAME_BUYPRICE") + " ";
				if(stuff.PRICE <= PlayerGold){
					infosText = infosText + "[A0A0A0]" + stuff.PRICE;
				}
				else{
					infosText = infosText + "[FF0000]" + stuff.PRICE;
				}
			}
			else if(stuff.invPosition > 0){
				if(stuff.sellPrice > 0){ // Possibilit√© qu'un objet se voit attribuer 0 golds lorsqu'on le vend.
					infosText = infosText + "[4169E1]" + Localization.instance.Get ("GAME_SELLPRICE") + " [A0A0A0]" + stuff.sellPrice;
				}
			}

			// Families above 499 end up with only their plain name. Every tag, stat and price
			// built above is discarded, though the potion lines below can still be added.
			if(stuff.family > 499){
				infosText = stuff.stuffName;
			}

			// Families 20 and 25 show the held PotionHP count, and the max marker is added only
			// when the count is exactly 20.
			if(stuff.family == 20 || stuff.family == 25){ // POTIONS VIE
				infosText = infosText + " - " + Localization.instance.Get ("GAME_OWNED") + " [FFD700]" + PotionHP;
				if(PotionHP == 20){
					infosText = infosText + " [FF0000]" + Localization.instance.Get ("GAME_MAX");
				}
				infosText = infosText + ")";
			}
			// Families 21 and 26 follow the same pattern with PotionMP.
			if(stuff.family == 21 || stuff.family == 26){ // POTIONS MANA
				infosText = infosText + " - " + Localization.instance.Get ("GAME_OWNED") + " [FFD700]" + PotionMP;
				if(PotionMP == 20){
					infosText = infosText + " [FF0000]" + Localization.instance.Get ("GAME_MAX");
				}
				infosText = infosText + ")";
			}

		return infosText;
	}

	/// <summary>
	/// Performs the same steps as getPlayerSpeed, so both return the same speed for the same state.
	/// </summary>
	public int gps(){
		int speed = (int) Mathf.Floor(PlayerDEX/3f * 4);
		if(BoostSpeed){
			speed = (int) Mathf.Ceil(speed * (1 + speedBoostAmount/100f));
		}
		if(isStun){
			speed /= 2;
		}
		return speed;
	}
}
