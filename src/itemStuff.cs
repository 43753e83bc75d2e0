using UnityEngine;

/// <summary>
/// One item: its stats, and the slot its position fields give it. invPosition is a bag slot,
/// stuffPosition an equipment slot (8 the weapon), merchantPosition a merchant stock slot; an item
/// with none of them is a stash item the caller has put in calculatrice.Stash.
/// </summary>
public class itemStuff : MonoBehaviour {
	public int LEVEL;
	public int family;
	public int type;
	public int quality;
	public int stuffEquipable;
	public int DMGMin;
	public int DMGMax;
	public int STR;
	public int DEX;
	public int INT;
	public int VIT;
	public int RESIST;
	public int HP;
	public int MP;
	public int ARMOR;
	public int PRICE;
	public int sellPrice;
	public string stuffName;
	public GameObject Visual;
	public UILabel myStats;
	public int invPosition;
	public int stuffPosition;
	public int merchantPosition;
	private calculatrice myCalc;

	void Awake () {
		myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
	}

	/// <summary>
	/// Registers the item in its slot and moves it out of UITemp into that slot's panel. Merchant
	/// stock goes by family: gear below 13 to the armorer, potions 20 to 26, scrolls, then packs
	/// from 500.
	/// </summary>
	public void Init () {
		string place = "StuffDragPanel";
		if (invPosition > 0) {
			myCalc.Inventory[invPosition] = gameObject;
		} else if (stuffPosition > 0) {
			myCalc.Stuff[stuffPosition] = gameObject;
			place = "STUFF_EMPTY_" + stuffPosition;
			if (stuffPosition == 8 && Visual) {
				GameObject weapon = Instantiate(Visual) as GameObject;
				weapon.name = "PLAYER_WEAPON";
				weapon.transform.parent = GameObject.Find("Hero").transform;
				weapon.transform.localPosition = Vector3.zero;
			}
		} else if (merchantPosition > 0) {
			if (family < 13) {
				myCalc.Merchant_weapons[merchantPosition] = gameObject;
				place = "_MERCHANT_WEAPONS";
			} else if (family < 30) {
				myCalc.Merchant_Potions[merchantPosition] = gameObject;
				place = "_MERCHANT_POTIONS";
			} else if (family < 500) {
				myCalc.Merchant_Magic[merchantPosition] = gameObject;
				place = "_MERCHANT_MAGIC";
			} else {
				myCalc.Merchant_Random[merchantPosition] = gameObject;
				place = "_MERCHANT_RANDOM";
			}
		} else {
			place = "STASH_EMPTY_" + System.Array.IndexOf(myCalc.Stash, gameObject);
		}
		GameObject panel = GameObject.Find(place);
		transform.parent = panel.transform;
		transform.localPosition = Vector3.zero;
		GetComponent<UIDragPanelContents>().draggablePanel = panel.GetComponent<UIDraggablePanel>();
		if (panel.GetComponent<UIGrid>()) panel.GetComponent<UIGrid>().repositionNow = true;
		myStats.text = myCalc.afficheInfos(this, 0);
	}

	/// <summary>
	/// A scroll's level follows the player's points in its spell, as generateItem sets it.
	/// </summary>
	public void CheckLevel () {
		LEVEL = (family % 10 - 1) * 3 + myCalc.PlayerSpells[family - 100];
	}

	/// <summary>
	/// A bag scroll that passes the rules its tooltip states is learned and used up: its level is
	/// the player's at most, its prerequisite in its school is learned, a learnable spell is left
	/// (two a player level) and the spell is below 20. A scroll that fails one stays as it is.
	/// </summary>
	void learnSpell (int slot) {
		int spell = family - 100;
		int[] required = {0, 0, 1, 2, 2, 4, 5, 5};
		CheckLevel();
		if (LEVEL > myCalc.PlayerLevel) return;
		if (required[spell % 10] > 0 && myCalc.PlayerSpells[spell - spell % 10 + required[spell % 10]] < 1) return;
		if (myCalc.PlayerLevel * 2 - myCalc.PlayerSpellsLearnt < 1) return;
		if (myCalc.PlayerSpells[spell] > 19) return;
		myCalc.PlayerSpells[spell]++;
		myCalc.PlayerSpellsLearnt++;
		GameObject.Find("level_spell_" + spell).GetComponent<UILabel>().text = "" + myCalc.PlayerSpells[spell];
		myCalc.Inventory[slot] = null;
		myCalc.activeItem = 0;
		myCalc.activeItemFamily = 0;
		GameObject.Find("INVENTORY_ACTIVE").GetComponent<UISprite>().enabled = false;
		transform.parent = GameObject.Find("Trash").transform;
		Destroy(gameObject);
		myCalc.refreshMerchantState();
		myCalc.refreshInventoryState(true);
	}

	/// <summary>
	/// Selects the item for the drop and merchant buttons: activeItemFamily 1 bag, 2 stash, 4 to 7
	/// the merchant stocks, activeItem its slot there. A selected bag scroll clicked again is
	/// learned. Stock the player cannot pay for is not selected, and clears the selection. At the
	/// enchanter the item is also put up for an upgrade, at no gem yet.
	/// </summary>
	void OnClick () {
		if (myCalc.Hero.currentState == 9) {
			GameObject.Find("FALSE_UPGRADE").GetComponent<UISprite>().enabled = true;
			GameObject.Find("ButtonEnchant").GetComponent<acceptEnchant>().tryToEnchant(gameObject, 0);
		}
		GameObject[][] lists = { myCalc.Inventory, myCalc.Stash, myCalc.Merchant_weapons, myCalc.Merchant_Potions, myCalc.Merchant_Magic, myCalc.Merchant_Random };
		for (int i = 0; i < lists.Length; i++) {
			int slot = System.Array.IndexOf(lists[i], gameObject);
			if (slot > 0 && i > 1 && PRICE > myCalc.PlayerGold && family < 500) {
				myCalc.activeItem = 0;
				GameObject.Find("MERCHANT_ACTIVE").GetComponent<UISprite>().enabled = false;
				return;
			}
			if (slot > 0 && i == 0 && family > 110 && family < 150 && myCalc.activeItemFamily == 1 && myCalc.activeItem == slot) {
				learnSpell(slot);
				return;
			}
			if (slot > 0) {
				myCalc.activeItemFamily = i < 2 ? i + 1 : i + 2;
				myCalc.activeItem = slot;
				GameObject marker = GameObject.Find(i == 0 ? "INVENTORY_ACTIVE" : i == 1 ? "STASH_ACTIVE" : "MERCHANT_ACTIVE");
				marker.GetComponent<UISprite>().enabled = true;
				marker.transform.position = transform.position;
				return;
			}
		}
	}
}
