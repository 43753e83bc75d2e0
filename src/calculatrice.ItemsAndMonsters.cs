/*
 * Generates the game's random items, prices, loot gold, experience thresholds and monster combat
 * numbers, and runs a coroutine that turns off dragging in six UI windows before opening the main
 * window. generateItem rolls level, quality, family and type, then calls
 * getWeaponMinDamage/getWeaponMaxDamage and getPrice (which in turn calls getLootGold), and
 * finally fills an itemStuff on a clone of the dummy object. getMonsterXP builds on getNextLevel.
 * Several methods write the shared fields Min, Max and Valeur as scratch space, so each call
 * overwrites what the previous one left there. generateItem also advances the wholeItems counter
 * used to make item object names unique.
 */
using UnityEngine;
using System.Collections;

public partial class calculatrice : MonoBehaviour {

	/// <summary>
	/// Coroutine: after calling staticPanel(false) it waits half a second, then disables every
	/// UIDragObject under the six named roots before calling showWindow("main") and InitPlayer().
	/// GameObject.Find only returns active objects, and each result is dereferenced directly, so
	/// all six roots must exist and be active when the wait ends.
	/// </summary>
	IEnumerator CleanDraggable(){
		staticPanel(false);
		yield return new WaitForSeconds(0.5f);
		GameObject UIDRAGGO=GameObject.Find("UIConfirmBox");
		UIDragObject[] allChildren = UIDRAGGO.GetComponentsInChildren<UIDragObject>();
		foreach (UIDragObject child in allChildren) {
			child.enabled=false;
		}

		UIDRAGGO=GameObject.Find("UIInventory");
		allChildren=UIDRAGGO.GetComponentsInChildren<UIDragObject>();
		foreach (UIDragObject child in allChildren) {
			child.enabled=false;
		}

		UIDRAGGO=GameObject.Find("UIMerchant");
		allChildren=UIDRAGGO.GetComponentsInChildren<UIDragObject>();
		foreach (UIDragObject child in allChildren) {
			child.enabled=false;
		}

		UIDRAGGO=GameObject.Find("UISkills");
		allChildren=UIDRAGGO.GetComponentsInChildren<UIDragObject>();
		foreach (UIDragObject child in allChildren) {
			child.enabled=false;
		}

		UIDRAGGO=GameObject.Find("UIStash");
		allChildren=UIDRAGGO.GetComponentsInChildren<UIDragObject>();
		foreach (UIDragObject child in allChildren) {
			child.enabled=false;
		}

		UIDRAGGO=GameObject.Find("UIStats");
		allChildren=UIDRAGGO.GetComponentsInChildren<UIDragObject>();
		foreach (UIDragObject child in allChildren) {
			child.enabled=false;
		}

		showWindow("main");
		InitPlayer();
	}

	/// <summary>
	/// Returns random gold for a given level, quality (0, 1 or 2) and type, drawn between Min and
	/// Max and then divided by 3. level / 2 is integer division, so at level 1 both bounds reduce
	/// to 0 and 3. Example at level 4, quality 0, type 0: Min = 4*1.6*2 = 12.8 and Max = 4*1.9*2+3
	/// = 18.2, so the draw falls between 12.8 and 19.2 and the result is 4, 5 or 6. Any other
	/// quality leaves Valeur holding its value from the previous call.
	/// </summary>
	public int getLootGold(int level, int quality, int type){
		//quality 0=gris
		if (quality==0) {
			Min = level * 1.6f * (level / 2) * (1 + type / 10);
			Max = level * 1.9f * (level / 2) * (1 + type / 10) + 3f;
			// The float overload of Random.Range is used here, so the +1 widens the upper end
			// before the value is divided by 3 and floored.
			Valeur = (int)Mathf.Floor(Random.Range(Min, Max + 1) / 3f);
		}
		else if (quality==1) {
			Min = level * 1.9f * (level / 2) * (1 + type / 10);
			Max = level * 2.4f * (level / 2) * (1 + type / 10) + 3f;
			Valeur = (int)Mathf.Floor(Random.Range(Min, Max + 1) / 3f);
		}
		else if (quality==2) {
			Min = level * 2.4f * (level / 2) * (1 + type / 10);
			Max = level * 4f * (level / 2) * (1 + type / 10) + 3f;
			Valeur = (int)Mathf.Floor(Random.Range(Min, Max + 1) / 3f);
		}
		return Valeur;
	}

	/// <summary>
	/// Price for the item level and quality: a random getLootGold roll is scaled up, floored at a
	/// per-quality minimum (level, 5*level or 15*level), and given a spread of +10%, +20% or +50%.
	/// When buy is false, both bounds are divided by 5, 10 or 15 depending on quality. getLootGold
	/// overwrites Min and Max, but it is evaluated before Min is reassigned, so its values are
	/// discarded. Because the loot roll and the final draw are both random, separate buy and sell
	/// calls for the same item are not tied to each other.
	/// </summary>
	public int getPrice(int itemLevel,bool  buy,int quality,int type) {
		if (quality == 0) {
			// Example at level 1, type 0: level/2 is 0, so the loot gold is 0 or 1, which gives
			// Min = 1 or 0.8*3.9+1 = 4.12.
			Min = getLootGold (itemLevel, quality, type) * 0.8f * (1.3f * (itemLevel + 2)) * (1 + type / 10) + itemLevel;
			if (Min < itemLevel) {
				Min = itemLevel;
			}
			Max = Min + Min / 10;
		} else if (quality == 1) {
			Min = getLootGold (itemLevel, quality, type) * 0.8f * (4.5f * (itemLevel + 2)) * (1 + type / 10) * 1.2f;
			if (Min < itemLevel * 5) {
				Min = itemLevel * 5;
			}
			Max = Min + Min / 5;
		} else if (quality == 2) {
			Min = getLootGold (itemLevel, quality, type) * 0.8f * (7f * (itemLevel + 2)) * (1 + type / 10) * 1.5f;
			if (Min < itemLevel * 15) {
				Min = itemLevel * 15;
			}
			Max = Min + Min / 2;
		}
		if (!buy) {
			if (quality == 1) {
				Min = Min / 10;
				Max = Max / 10;
			} else if (quality == 2) {
				Min = Min / 15;
				Max = Max / 15;
			} else {
				Min = Min / 5;
				Max = Max / 5f;
			}
		}
		// Ceil of a float draw across [Min, Max+1], so the result can be up to one above Max.
		Valeur = (int)Mathf.Ceil(Random.Range(Min, Max + 1));
		return Valeur;
	}


	/// <summary>
	/// Builds one item GameObject. choiceFamily picks equipment (1), potion (2) or scroll (3). The
	/// force* arguments override the random rolls only when they are above 0, so a forced value of
	/// 0 cannot be requested. A scroll with forceLevel -1 uses 7 spell ranks. Any other
	/// choiceFamily produces an item with every stat left at 0.
	/// </summary>
	public GameObject generateItem(int itemLevelMin, int itemLevelMax, int superiorChances, int exceptionnelChances,int choiceFamily, int forceFamily, int forceLevel, int forceType, int forceQuality) {
		//choiceFamily:: 1=equip, 2=potion, 3=scroll
		string preName=string.Empty;
		string postName=string.Empty;
		string Ajout=string.Empty;
		int bestStat=0;
		int itemLevel=0;
		int quality=0;
		int family=0;
		int type=0;
		int stuffEquipable = 0;
		int DMGMin = 0;
		int DMGMax = 0;
		int STR= 0;
		int DEX= 0;
		int INT= 0;
		int VIT= 0;
		int RESIST= 0;
		int HP= 0;
		int MP= 0;
		int ARMOR=0;
		int PRICE=0;
		int sellPrice=0;
		int diceType;

		if (choiceFamily  == 1) {	//equip
			// The integer overload of Random.Range excludes its maximum, so the +1 makes
			// itemLevelMax reachable. The level is then clamped to 1..40, but forceLevel is
			// applied after the clamp and is not limited by it.
			itemLevel = (int)Mathf.Round (Random.Range (itemLevelMin,itemLevelMax+1));
			if (itemLevel  < 1) {
				itemLevel = 1;
			}
			if (itemLevel  > 40) {
				itemLevel = 40;
			}
			if (forceLevel > 0) {
				itemLevel = forceLevel;
			}

			//quality
			float rnd=Random.Range (0, 101);
			// rnd is an integer from 0 to 100, tested against exceptionnelChances first. Example
			// with superiorChances 70 and exceptionnelChances 95: values 96..100 give quality 2,
			// 71..95 give quality 1, and 0..70 give quality 0.
			if (rnd > exceptionnelChances) {
				quality = 2;
			} else if (rnd > superiorChances) {
				quality = 1;
			} else {
				quality = 0;
			}
			if (forceQuality > 0) {
				quality = forceQuality;
			}
			//family
			family = (int)Mathf.Round (Random.Range (0, 8));
			if (family > 5) {
				family = (int)Mathf.Round (Random.Range (6, 13));
			}
			if (forceFamily > 0) {
				family = forceFamily;
			}
			//type
			type = (int)Mathf.Round (Random.Range (0, 5));
			if (forceType > 0) {
				type = forceType;
			}
			if (family == 0) {
				stuffEquipable = 1;	//cap
			} else if (family == 1) {
				stuffEquipable = 2;	//neck
			} else if (family == 2) {
				stuffEquipable = 3;	//chest
			} else if (family == 3) {
				stuffEquipable = 4;	//shield
			} else if (family == 4) {
				stuffEquipable = 5;	//ring
			} else if (family == 5) {
				stuffEquipable = 7;	//feet
			} else {
				stuffEquipable = 8;	//weapon
				// Weapon damage comes from the per-family and per-quality tables below. The
				// (1+type/10) factor uses integer division, so for types 0..4 it equals 1.
				DMGMin=(int)Mathf.Floor(getWeaponMinDamage (itemLevel,quality,family)*(1+type/10));
				DMGMax=(int)Mathf.Floor(getWeaponMaxDamage (itemLevel,quality,family)*(1+type/10));
			}
			int[] stats= new int[8];
			float statMin;
			float statMax;
			if (quality == 0) {
				statMin  = itemLevel * 1.1f;
				statMax  = itemLevel * 1.2f;
			} else if (quality == 1) {
				statMin  = itemLevel * 1.2f;
				statMax  = itemLevel * 1.3f;
			} else {
				statMin  = itemLevel * 1.4f;
				statMax  = itemLevel * 1.6f;
			}
			// Makes 1, 3 or 5 attribute rolls for quality 0, 1 or 2. A roll that lands on an index
			// already used overwrites the earlier value, so fewer distinct stats can result.
			// Indices 0..3 use the base range, 4 uses 1.2 times it, and 5..6 use twice the minimum
			// up to four times the maximum. Example at level 10, quality 0: the base range is
			// 11..12 and an index-5 roll falls between 22 and 48.
			for (int i = 0; i < quality * 2 + 1; i++) {
				diceType = (int)Mathf.Round (Random.Range (0, 7));
				if (diceType < 4) {
					stats [diceType] = (int)Mathf.Round (Random.Range (statMin, statMax) * (1 + type / 10));
				} else if (diceType < 5) {
					stats [diceType] = (int)Mathf.Round (Random.Range (statMin * 1.2f, statMax * 1.2f) * (1 + type / 10));
				} else {
					stats [diceType] = (int)Mathf.Round (Random.Range (statMin * 2, statMax * 4) * (1 + type / 10));
				}
				// bestStat follows the highest roll so far, but only indices 0..3 set a name
				// suffix. A high RESIST, HP or MP roll therefore raises the bar without naming the
				// item, and later smaller attribute rolls cannot claim the suffix.
				if (bestStat < stats [diceType]) {
					bestStat = stats [diceType];
					if (diceType == 0 && quality == 0) {
						postName = " " + Localization.instance.Get ("SUFFIX_STR_1");
					}
					if (diceType == 0 && quality == 1) {
						postName = " " + Localization.instance.Get ("SUFFIX_STR_2");
					}
					if (diceType == 0 && quality == 2) {
						postName = " " + Localization.instance.Get ("SUFFIX_STR_3");
					}
					if (diceType == 1 && quality == 0) {
						postName = " " + Localization.instance.Get ("SUFFIX_DEX_1");
					}
					if (diceType == 1 && quality == 1) {
						postName = " " + Localization.instance.Get ("SUFFIX_DEX_2");
					}
					if (diceType == 1 && quality == 2) {
						postName = " " + Localization.instance.Get ("SUFFIX_DEX_3");
					}
					if (diceType == 2 && quality == 0) {
						postName = " " + Localization.instance.Get ("SUFFIX_INT_1");
					}
					if (diceType == 2 && quality == 1) {
						postName = " " + Localization.instance.Get ("SUFFIX_INT_2");
					}
					if (diceType == 2 && quality == 2) {
						postName = " " + Localization.instance.Get ("SUFFIX_INT_3");
					}
					if (diceType == 3 && quality == 0) {
						postName = " " + Localization.instance.Get ("SUFFIX_VIT_1");
					}
					if (diceType == 3 && quality == 1) {
						postName = " " + Localization.instance.Get ("SUFFIX_VIT_2");
					}
					if (diceType == 3 && quality == 2) {
						postName = " " + Localization.instance.Get ("SUFFIX_VIT_3");
					}
				}
			}
			STR= stats [0];
			DEX= stats [1];
			INT= stats [2];
			VIT= stats [3];
			RESIST= stats [4];
			HP= stats [5];
			MP= stats [6];
			if (family < 6) {
				// Only armour families (below 6) get ARMOR. At level 1 or higher its lower bound
				// is at least 3.3, so these items have ARMOR above 0, while weapons keep 0.
				ARMOR = (int)Mathf.Round (Random.Range (statMin * 3, statMax * 5));
			}
			// Buy and sell prices come from two independent getPrice rolls.
			PRICE = getPrice (itemLevel, true, quality, type);
			sellPrice = getPrice (itemLevel, false, quality, type);

			// Picks the base-name key from the slot and type. The padding spaces sit between the
			// quality prefix (Ajout) and the attribute suffix (postName) when the three are joined
			// below.
			if (stuffEquipable == 1 && type == 0) {
				preName = " " + Localization.instance.Get("STUFF_CAP_T0")+" ";
			}
			if (stuffEquipable == 1 && type == 1) {
				preName = " " + Localization.instance.Get("STUFF_CAP_T1")+" ";
			}
			if (stuffEquipable == 1 && type == 2) {
				preName = " " + Localization.instance.Get("STUFF_CAP_T2")+" ";
			}
			if (stuffEquipable == 1 && type == 3) {
				preName = " " + Localization.instance.Get("STUFF_CAP_T3")+" ";
			}
			if (stuffEquipable == 1 && type == 4) {
				preName = " " + Localization.instance.Get("STUFF_CAP_T4")+" ";
			}
			if (stuffEquipable == 2 && type == 0) {
				preName = " " + Localization.instance.Get("STUFF_NECK_T0")+" ";
			}
			if (stuffEquipable == 2 && type == 1) {
				preName = " " + Localization.instance.Get("STUFF_NECK_T1")+" ";
			}
			if (stuffEquipable == 2 && type == 2) {
				preName = " " + Localization.instance.Get("STUFF_NECK_T2")+" ";
			}
			if (stuffEquipable == 2 && type == 3) {
				preName = " " + Localization.instance.Get("STUFF_NECK_T3")+" ";
			}
			if (stuffEquipable == 2 && type == 4) {
				preName = " " + Localization.instance.Get("STUFF_NECK_T4")+" ";
			}
			if (stuffEquipable == 3 && type == 0) {
				preName = " " + Localization.instance.Get("STUFF_CHEST_T0")+" ";
			}
			if (stuffEquipable == 3 && type == 1) {
				preName = " " + Localization.instance.Get("STUFF_CHEST_T1")+" ";
			}
			if (stuffEquipable == 3 && type == 2) {
				preName = " " + Localization.instance.Get("STUFF_CHEST_T2")+" ";
			}
			if (stuffEquipable == 3 && type == 3) {
				preName = " " + Localization.instance.Get("STUFF_CHEST_T3")+" ";
			}
			if (stuffEquipable == 3 && type == 4) {
				preName = " " + Localization.instance.Get("STUFF_CHEST_T4")+" ";
			}
			if (stuffEquipable == 4 && type == 0) {
				preName = " " + Localization.instance.Get("STUFF_SHIELD_T0")+" ";
			}
			if (stuffEquipable == 4 && type == 1) {
				preName = " " + Localization.instance.Get("STUFF_SHIELD_T1")+" ";
			}
			if (stuffEquipable == 4 && type == 2) {
				preName = " " + Localization.instance.Get("STUFF_SHIELD_T2")+" ";
			}
			if (stuffEquipable == 4 && type == 3) {
				preName = " " + Localization.instance.Get("STUFF_SHIELD_T3")+" ";
			}
			if (stuffEquipable == 4 && type == 4) {
				preName = " " + Localization.instance.Get("STUFF_SHIELD_T4")+" ";
			}
			if (stuffEquipable == 5 && type == 0) {
				preName = " " + Localization.instance.Get("STUFF_RING_T0")+" ";
			}
			if (stuffEquipable == 5 && type == 1) {
				preName = " " + Localization.instance.Get("STUFF_RING_T1")+" ";
			}
			if (stuffEquipable == 5 && type == 2) {
				preName = " " + Localization.instance.Get("STUFF_RING_T2")+" ";
			}
			if (stuffEquipable == 5 && type == 3) {
				preName = " " + Localization.instance.Get("STUFF_RING_T3")+" ";
			}
			if (stuffEquipable == 5 && type == 4) {
				preName = " " + Localization.instance.Get("STUFF_RING_T4")+" ";
			}
			if (stuffEquipable == 7 && type == 0) {
				preName = " " + Localization.instance.Get("STUFF_FEET_T0")+" ";
			}
			if (stuffEquipable == 7 && type == 1) {
				preName = " " + Localization.instance.Get("STUFF_FEET_T1")+" ";
			}
			if (stuffEquipable == 7 && type == 2) {
				preName = " " + Localization.instance.Get("STUFF_FEET_T2")+" ";
			}
			if (stuffEquipable == 7 && type == 3) {
				preName = " " + Localization.instance.Get("STUFF_FEET_T3")+" ";
			}
			if (stuffEquipable == 7 && type == 4) {
				preName = " " + Localization.instance.Get("STUFF_FEET_T4")+" ";
			}
			if (stuffEquipable == 8) {
				if (family == 6 && type == 0) {
					preName = " " + Localization.instance.Get("WEAPON_AXE_T0")+" ";
				}
				if (family == 6 && type == 1) {
					preName = " " + Localization.instance.Get("WEAPON_AXE_T1")+" ";
				}
				if (family == 6 && type == 2) {
					preName = " " + Localization.instance.Get("WEAPON_AXE_T2")+" ";
				}
				if (family == 6 && type == 3) {
					preName = " " + Localization.instance.Get("WEAPON_AXE_T3")+" ";
				}
				if (family == 6 && type == 4) {
					preName = " " + Localization.instance.Get("WEAPON_AXE_T4")+" ";
				}
				if (family == 7 && type == 0) {
					preName = " " + Localization.instance.Get("WEAPON_DAGGER_T0")+" ";
				}
				if (family == 7 && type == 1) {
					preName = " " + Localization.instance.Get("WEAPON_DAGGER_T1")+" ";
				}
				if (family == 7 && type == 2) {
					preName = " " + Localization.instance.Get("WEAPON_DAGGER_T2")+" ";
				}
				if (family == 7 && type == 3) {
					preName = " " + Localization.instance.Get("WEAPON_DAGGER_T3")+" ";
				}
				if (family == 7 && type == 4) {
					preName = " " + Localization.instance.Get("WEAPON_DAGGER_T4")+" ";
				}
				if (family == 8 && type == 0) {
					preName = " " + Localization.instance.Get("WEAPON_BLUNT_T0")+" ";
				}
				if (family == 8 && type == 1) {
					preName = " " + Localization.instance.Get("WEAPON_BLUNT_T1")+" ";
				}
				if (family == 8 && type == 2) {
					preName = " " + Localization.instance.Get("WEAPON_BLUNT_T2")+" ";
				}
				if (family == 8 && type == 3) {
					preName = " " + Localization.instance.Get("WEAPON_BLUNT_T3")+" ";
				}
				if (family == 8 && type == 4) {
					preName = " " + Localization.instance.Get("WEAPON_BLUNT_T4")+" ";
				}
				if (family == 9 && type == 0) {
					preName = " " + Localization.instance.Get("WEAPON_MAGIC_T0")+" ";
				}
				if (family == 9 && type == 1) {
					preName = " " + Localization.instance.Get("WEAPON_MAGIC_T1")+" ";
				}
				if (family == 9 && type == 2) {
					preName = " " + Localization.instance.Get("WEAPON_MAGIC_T2")+" ";
				}
				if (family == 9 && type == 3) {
					preName = " " + Localization.instance.Get("WEAPON_MAGIC_T3")+" ";
				}
				if (family == 9 && type == 4) {
					preName = " " + Localization.instance.Get("WEAPON_MAGIC_T4")+" ";
				}
				if (family == 10 && type == 0) {
					preName = " " + Localization.instance.Get("WEAPON_SHORTSWORD_T0")+" ";
				}
				if (family == 10 && type == 1) {
					preName = " " + Localization.instance.Get("WEAPON_SHORTSWORD_T1")+" ";
				}
				if (family == 10 && type == 2) {
					preName = " " + Localization.instance.Get("WEAPON_SHORTSWORD_T2")+" ";
				}
				if (family == 10 && type == 3) {
					preName = " " + Localization.instance.Get("WEAPON_SHORTSWORD_T3")+" ";
				}
				if (family == 10 && type == 4) {
					preName = " " + Localization.instance.Get("WEAPON_SHORTSWORD_T4")+" ";
				}
				if (family == 11 && type == 0) {
					preName = " " + Localization.instance.Get("WEAPON_STAVES_T0")+" ";
				}
				if (family == 11 && type == 1) {
					preName = " " + Localization.instance.Get("WEAPON_STAVES_T1")+" ";
				}
				if (family == 11 && type == 2) {
					preName = " " + Localization.instance.Get("WEAPON_STAVES_T2")+" ";
				}
				if (family == 11 && type == 3) {
					preName = " " + Localization.instance.Get("WEAPON_STAVES_T3")+" ";
				}
				if (family == 11 && type == 4) {
					preName = " " + Localization.instance.Get("WEAPON_STAVES_T4")+" ";
				}
				if (family == 12 && type == 0) {
					preName = " " + Localization.instance.Get("WEAPON_SWORD_T0")+" ";
				}
				if (family == 12 && type == 1) {
					preName = " " + Localization.instance.Get("WEAPON_SWORD_T1")+" ";
				}
				if (family == 12 && type == 2) {
					preName = " " + Localization.instance.Get("WEAPON_SWORD_T2")+" ";
				}
				if (family == 12 && type == 3) {
					preName = " " + Localization.instance.Get("WEAPON_SWORD_T3")+" ";
				}
				if (family == 12 && type == 4) {
					preName = " " + Localization.instance.Get("WEAPON_SWORD_T4")+" ";
				}
			}

			// Picks the quality prefix: the ARMOR checks apply to armour and the DMGMin checks to
			// weapons, since each kind leaves the other value at 0.
			if (ARMOR > 0 && quality == 0) {
				Ajout = Localization.instance.Get ("STUFF_PREFIX_00");
			}
			if (ARMOR > 0 && quality == 1) {
				Ajout = Localization.instance.Get ("STUFF_PREFIX_01");
			}
			if (ARMOR > 0 && quality == 2) {
				Ajout = Localization.instance.Get ("STUFF_PREFIX_02");
			}
			if (DMGMin > 0 && quality == 0) {
				Ajout = Localization.instance.Get ("STUFF_PREFIX_10");
			}
			if (DMGMin > 0 && quality == 1) {
				Ajout = Localization.instance.Get ("STUFF_PREFIX_11");
			}
			if (DMGMin > 0 && quality == 2) {
				Ajout = Localization.instance.Get ("STUFF_PREFIX_12");
			}
		} else if (choiceFamily  == 2) {//potions
			// The integer overload draws 20..24, so families 25 and 26 can only come from
			// forceFamily. Potions keep itemLevel, type and sellPrice at 0.
			family = (int)Mathf.Round (Random.Range (20, 25));
			if (forceFamily > 0) {
				family = forceFamily;
			}
			if (family == 20) {
				quality = 0; //potion hp
				Ajout = string.Empty;
				postName = string.Empty;
				preName = Localization.instance.Get("ITEM_POTIONHP");
				// Price follows the player's level, not the item's. Example at PlayerLevel 10:
				// 10^1.1 is about 12.59, and 12.59*10 rounds up to 126.
				PRICE=(int)Mathf.Ceil(Mathf.Pow(PlayerLevel,1.1f)*10);
			}
			if (family == 21) {
				quality = 0; //potion mp
				Ajout = string.Empty;
				postName = string.Empty;
				preName = Localization.instance.Get("ITEM_POTIONMP");;
				PRICE=(int)Mathf.Ceil(Mathf.Pow(PlayerLevel,1.1f)*15);
			}
			if (family == 22) {
				quality = 1; //respect
				Ajout = string.Empty;
				postName = string.Empty;
				preName = Localization.instance.Get("ITEM_POTIONRESPECTDETAIL");
				PRICE=(int)Mathf.Ceil(Mathf.Pow(PlayerLevel,1.3f)*400);
			}
			if (family == 23) {
				quality = 2; //folding
				Ajout = string.Empty;
				postName = string.Empty;
				preName = Localization.instance.Get("ITEM_POTION_HOMEWRAPDETAIL");
				PRICE=(int)Mathf.Ceil(Mathf.Pow(PlayerLevel,1.3f)*40);
			}
			if (family == 24) {
				quality = 2; //folding
				Ajout =  string.Empty;
				postName = string.Empty;
				preName = Localization.instance.Get("ITEM_POTION_HOMEWRAMDETAILMERCHANT");
				PRICE=(int)Mathf.Ceil(Mathf.Pow(PlayerLevel,1.3f)*5);
			}
			if (family == 25) {
				quality = 0; //potion hp+
				Ajout = string.Empty;
				postName = string.Empty;
				preName =  Localization.instance.Get("ITEM_POTION_HP5DETAIL");
				PRICE=(int)Mathf.Ceil(Mathf.Pow(PlayerLevel,1.1f)*10)*5;
			}
			if (family == 26) {
				quality = 0; //potion mp+
				Ajout = string.Empty;
				postName = string.Empty;
				preName = Localization.instance.Get("ITEM_POTION_MP5DETAIL");
				PRICE=(int)Mathf.Ceil(Mathf.Pow(PlayerLevel,1.1f)*15)*5;
			}
		} else if (choiceFamily  == 3) {//parchemins
			quality = 2;
			Ajout = Localization.instance.Get("ITEM_SCROLL")+" ";
			postName = string.Empty;
			// Picks one of four spell groups (1..4). The family is then drawn from the group base
			// up to base+forceLevel-1, e.g. 111..117 when forceLevel is 7.
			int spellGroup = (int)Mathf.Round (Random.Range (1, 5));
			if (forceLevel == -1) {
				forceLevel = 7;	//max
			}
			if (spellGroup == 1) {
				family = (int)Mathf.Floor(Random.Range (111, 111+forceLevel));
			} else if (spellGroup == 2) {
				family = (int)Mathf.Floor(Random.Range (121, 121+forceLevel));
			} else if (spellGroup == 3) {
				family = (int)Mathf.Floor(Random.Range (131, 131+forceLevel));
			} else if (spellGroup == 4) {
				family = (int)Mathf.Floor(Random.Range (141, 141+forceLevel));
			}
			if (forceFamily > 0) {
				// forceFamily is a spell number without the 100 offset; for example, 23 gives
				// family 123.
				family = forceFamily + 100;
			}

			int spellRank;
			// The rank is the offset from the group base; for example, family 123 has rank 2. The
			// level adds the player's entry for that spell, read from PlayerSpells[family-100],
			// i.e. index 23 here.
			if (family < 120) {
				spellRank=family-111;
			} else if (family < 130) {
				spellRank=family-121;
			} else if (family < 140) {
				spellRank=family-131;
			} else {
				spellRank=family-141;
			}
			itemLevel=spellRank*3+PlayerSpells [family-100];
			// Example with itemLevel 6: 80*7*1.2 = 672, and the integer division gives a sell
			// price of 67.
			PRICE=(int)Mathf.Floor(80*(itemLevel+1)*1.2f);
			sellPrice=(int)Mathf.Floor(PRICE/10);
			preName=Localization.instance.Get("SPELL_"+(family-100));
		}
		staticPanel (false);
		// The clone of dummy is placed under UITemp, and any UIPanel it carries is destroyed
		// before the itemStuff fields are filled in.
		GameObject itemObject = GameObject.Instantiate (dummy) as GameObject;
		itemObject.transform.parent = GameObject.Find ("UITemp").transform;
		UIPanel currentPanel=itemObject.GetComponent<UIPanel>();
		if (currentPanel) {
			Destroy (currentPanel);
		}
		itemStuff stuff = itemObject.GetComponent<itemStuff> ();
		stuff.LEVEL = itemLevel;
		stuff.family = family;
		stuff.type = type;
		stuff.quality = quality;
		stuff.stuffEquipable = stuffEquipable;
		stuff.DMGMin = DMGMin;
		stuff.DMGMax = DMGMax;
		stuff.STR = STR;
		stuff.DEX = DEX;
		stuff.INT = INT;
		stuff.VIT = VIT;
		stuff.RESIST = RESIST;
		stuff.HP = HP;
		stuff.MP = MP;
		stuff.ARMOR = ARMOR;
		stuff.PRICE = PRICE;
		stuff.sellPrice = sellPrice;
		stuff.stuffName = Ajout + preName + postName;
		// Armour sprites include the type, e.g. family 2 with type 3 uses "f2_t3". Weapons and
		// potions use "f"+family, and each scroll shares its group's sprite, e.g. family 115 uses
		// "f111".
		string spriteName="f"+family;
		if (family < 6) {
			spriteName += "_t" + type;
		}
		if (family > 100 && family < 120) {
			spriteName ="f111";
		} else if (family > 120 && family < 130) {
			spriteName ="f121";
		} else if (family > 130 && family < 140) {
			spriteName ="f131";
		} else if (family > 140 && family < 150) {
			spriteName ="f141";
		}
		// Weapon visuals take six slots per family starting at family 6: type 0-1 maps to 0, 2-3
		// to 1 and 4 to 2, plus 3 at quality 2. Example: family 8, type 3, quality 2 gives index
		// 12+4 = 16, so weapons use indices 0..41.
		if (stuffEquipable == 8) {
			int stuffVisual;
			if (type < 2) {
				stuffVisual = 0;
			} else if (type < 4) {
				stuffVisual = 1;
			} else {
				stuffVisual = 2;
			}
			if (quality==2) {
				stuffVisual += 3;
			}
			stuff.Visual = Representations [((family - 6) * 6) + stuffVisual];
		}
		// Shields use the six slots at 42..47 with the same type and quality mapping.
		if (stuffEquipable == 4) {
			int stuffVisual;
			if (type < 2) {
				stuffVisual = 0;
			} else if (type < 4) {
				stuffVisual = 1;
			} else {
				stuffVisual = 2;
			}
			if (quality==2) {
				stuffVisual += 3;
			}
			stuff.Visual = Representations [42 + stuffVisual];
		}
		itemObject.transform.Find ("Background").GetComponent<UISprite>().spriteName=spriteName;
		itemObject.transform.Find ("Background").transform.localScale = new Vector3 (70, 70, 0);
		// The name is "Item_", then the family zero-padded to three digits, then 0 or 1 from the
		// stuffPosition that came with the clone, then wholeItems zero-padded to four digits.
		// Example: family 7, position 0 and counter 42 give "Item_00710042". Above 9999 the
		// counter simply grows longer.
		itemObject.name = "Item_";
		if (stuff.family < 100) {
			itemObject.name = itemObject.name + "0";
		}
		if (stuff.family < 10) {
			itemObject.name = itemObject.name + "0";
		}
		itemObject.name = itemObject.name + stuff.family;
		if (stuff.stuffPosition > 0) {
			itemObject.name = itemObject.name + "0";
		} else {
			itemObject.name = itemObject.name + "1";
		}
		if (wholeItems < 1000) {
			itemObject.name = itemObject.name + "0";
		}
		if (wholeItems < 100) {
			itemObject.name = itemObject.name + "0";
		}
		if (wholeItems < 10) {
			itemObject.name = itemObject.name + "0";
		}
		itemObject.name = itemObject.name + wholeItems;
		wholeItems++;

		return itemObject;
	}

	/// <summary>
	/// Returns the first empty inventory slot from 1 to 18, or -1 when all are full. Slot 0 is
	/// never examined.
	/// </summary>
	public int GetInventoryRoom(){
		for (int i = 1; i < 19; i++) {
			if (Inventory [i] == null) {
				return i;
			}
		}
		return -1;
	}
	/// <summary>
	/// Counts the empty slots over the same 1..18 range that GetInventoryRoom searches.
	/// </summary>
	public int GetInventoryNombreRoom(){
		int total=0;
		for (int i = 1; i < 19; i++) {
			if (Inventory [i] == null) {
				total++;
			}
		}
		return total;
	}
	/// <summary>
	/// Experience needed at a level: 50*(level+1)^3. For example, level 1 needs 50*2*4 = 400 and
	/// level 39 needs 3,200,000. Levels above 39 return 999999999.
	/// </summary>
	public int getNextLevel(int level){
		if (level > 39) {
			return 999999999;
		}
		Valeur=(int)Mathf.Ceil(50*(level+1)*Mathf.Pow((level+1), 2));
		return Valeur;
	}

	/// <summary>
	/// Base minimum damage is floor(level times a per-quality rate), scaled by the weapon family's
	/// multiplier and rounded up. Example at level 10, quality 0, family 6: floor(77.5) = 77, and
	/// 77*1.2 = 92.4 rounds up to 93. Families outside 6..12 use a multiplier of 1.
	/// </summary>
	public int getWeaponMinDamage(int level, int quality, int family){
		float multiDamage = 1;
		if (family == 6) {
			multiDamage = 1.2f;
		} else if (family == 7) {
			multiDamage = 0.9f;
		} else if (family == 8) {
			multiDamage = 1;
		} else if (family == 9) {
			multiDamage = 1.1f;
		} else if (family == 10) {
			multiDamage = 1;
		} else if (family == 11) {
			multiDamage = 1.1f;
		} else if (family == 12) {
			multiDamage = 1.25f;
		}
		if (quality == 0) {
			Valeur = (int)Mathf.Floor (level * 7.75f);
		} else if (quality == 1) {
			Valeur = (int)Mathf.Floor (level * 8.375f);
		} else if (quality == 2) {
			Valeur = (int)Mathf.Floor (level * 9.625f);
		}
		return (int)Mathf.Ceil (Valeur * multiDamage);
	}
	/// <summary>
	/// Same family multipliers as the minimum, with per-level rates of 9, 10.25 and 15. Example at
	/// level 10, quality 0, family 6: 90*1.2 = 108.
	/// </summary>
	public int getWeaponMaxDamage(int level, int quality,int family){
		float multiDamage = 1;
		if (family == 6) {
			multiDamage = 1.2f;
		} else if (family == 7) {
			multiDamage = 0.9f;
		} else if (family == 8) {
			multiDamage = 1;
		} else if (family == 9) {
			multiDamage = 1.1f;
		} else if (family == 10) {
			multiDamage = 1;
		} else if (family == 11) {
			multiDamage = 1.1f;
		} else if (family == 12) {
			multiDamage = 1.25f;
		}
		if (quality == 0) {
			Valeur = (int)Mathf.Floor (level * 9);
		} else if (quality == 1) {
			Valeur = (int)Mathf.Floor (level * 10.25f);
		} else if (quality == 2) {
			Valeur = (int)Mathf.Floor (level * 15);
		}
		return (int)Mathf.Ceil(Valeur * multiDamage);
	}
	/// <summary>
	/// Monster HP is drawn between 2-3, 6-9 or 10-15 times level*8.75. Example at level 4, quality
	/// 0: a float from 70 to 106, floored.
	/// </summary>
	public int getMonsterHP(int level, int quality){
		if (quality == 0) {
			Min = level * 8.75f*2;
			Max = level * 8.75f*3;
			Valeur = (int)Mathf.Floor (Random.Range (Min, Max + 1));
		} else if (quality == 1) {
			Min = level * 8.75f*6;
			Max = level * 8.75f*9;
			Valeur = (int)Mathf.Floor (Random.Range (Min, Max + 1));
		} else if (quality == 2) {
			Min = level * 8.75f*10;
			Max = level * 8.75f*15;
			Valeur = (int)Mathf.Floor (Random.Range (Min, Max + 1));
		}
		return Valeur;
	}
	/// <summary>
	/// Experience for a kill is a fraction of the player's next-level requirement, divided by the
	/// monster level times 5, 2.5 or 2. At PlayerLevel 40 it returns 0. Example at PlayerLevel 1
	/// with a level 2 normal monster: 400/(5*2) = 40.
	/// </summary>
	public int getMonsterXP(int level, int quality){
		if (PlayerLevel == 40) {
			return 0;
		}
		if (quality == 0) {
			Valeur = (int)Mathf.Floor (getNextLevel (PlayerLevel) / (5 * level));
		} else if (quality == 1) {
			Valeur = (int)Mathf.Floor (getNextLevel (PlayerLevel) / (2.5f * level));
		} else if (quality == 2) {
			Valeur = (int)Mathf.Floor (getNextLevel (PlayerLevel) / (2 * level));
		}
		return Valeur;
	}
	/// <summary>
	/// The first term uses integer division when quality is 0 or 1. Example at level 5, quality 0:
	/// 25/10 = 2, plus (5/2.6)^2 ≈ 3.70, floors to 5. The result is never below 1.
	/// </summary>
	public int getMonsterMinDamage(int MonsterLevel, int monsterQuality) {
		int minDMG = 0;
		if (monsterQuality == 0) {
			minDMG = (int)Mathf.Floor ((MonsterLevel + MonsterLevel * 4) / 10 + Mathf.Pow (MonsterLevel / 2.6f, 2));
		} else if (monsterQuality == 1) {
			minDMG = (int)Mathf.Floor ((MonsterLevel + MonsterLevel * 4) / 2 + Mathf.Pow (MonsterLevel / 2.4f, 2));
		} else if (monsterQuality == 2) {
			minDMG = (int)Mathf.Floor ((MonsterLevel + MonsterLevel * 4) / 1.5f + Mathf.Pow (MonsterLevel / 2.2f, 2));
		}
		if (minDMG < 1) {
			minDMG = 1;
		}
		return minDMG;
	}
	/// <summary>
	/// Uses smaller divisors in the squared term than the minimum, so it is at least as large.
	/// Example at level 5, quality 0: 2 + (5/2.3)^2 ≈ 6.73, which floors to 6. The result is never
	/// below 3.
	/// </summary>
	public int getMonsterMaxDamage(int MonsterLevel, int monsterQuality) {
		int maxDMG = 0;
		if (monsterQuality == 0) {
			maxDMG = (int)Mathf.Floor ((MonsterLevel + MonsterLevel * 4) / 10 + Mathf.Pow (MonsterLevel / 2.3f, 2));
		} else if (monsterQuality == 1) {
			maxDMG = (int)Mathf.Floor ((MonsterLevel + MonsterLevel * 4) / 2 + Mathf.Pow (MonsterLevel / 2.1f, 2));
		} else if (monsterQuality == 2) {
			maxDMG = (int)Mathf.Floor ((MonsterLevel + MonsterLevel * 4) / 1.5f + Mathf.Pow (MonsterLevel / 1.8f, 2));
		}
		if (maxDMG < 3) {
			maxDMG = 3;
		}
		return maxDMG;
	}

}
