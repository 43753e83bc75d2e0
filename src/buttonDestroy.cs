/*
 * Drops the item selected in the inventory (activeItemFamily 1) or the stash (2) after a confirm
 * box. OnClick notes which of the merchant, statistics, skills and stash panels are open, builds a
 * colored item name and opens the box with this object as target. checkRetour receives the box's
 * reply, destroys the item on 1 and clears the selection, then on every reply reshows the
 * inventory and the panels noted earlier.
 */
using System;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class buttonDestroy : MonoBehaviour
{
	private calculatrice myCalc;
	private Boolean statPos;
	private Boolean skillsPos;
	private Boolean stashPos;
	private Boolean merchantPos;
	private GameObject myGo;
	
	void Start() {
		myCalc = GameObject.Find ("Calculatrice").GetComponent < calculatrice > ();
	}
	
	void OnClick() 
	{
		// Nothing happens unless both an item slot and a family are selected.
		if (myCalc.activeItem > 0 && myCalc.activeItemFamily > 0) {
			myCalc.staticPanel(false);
			// A panel counts as open when its local x is above -500; these flags are read back in
			// checkRetour.
			if (myCalc.UIMerchant.transform.localPosition.x > -500) 
				merchantPos = true;
			else
				merchantPos = false;
			if (myCalc.UIStats.transform.localPosition.x > -500) 
				statPos = true;
			else
				statPos = false;
			if (myCalc.UISkills.transform.localPosition.x > -500) 
				skillsPos = true;
			else
				skillsPos = false;
			if (myCalc.UIStash.transform.localPosition.x > -500) 
				stashPos = true;
			else
				stashPos = false;
			itemStuff theStuff;
			// Family 1 reads Inventory; any other value reads Stash.
			if (myCalc.activeItemFamily == 1) {
				theStuff = myCalc.Inventory[myCalc.activeItem].GetComponent < itemStuff > ();
			} else {
				theStuff = myCalc.Stash[myCalc.activeItem].GetComponent < itemStuff > ();
			}
			String color = "";
			if (theStuff.quality == 1) {
				color = "[4169E1]";
			} else if (theStuff.quality == 2) {
				color = "[FFD700]";
			} else {
				color = "[FFFFFF]";
			}
			string stuffName = theStuff.stuffName;
			// Line breaks in the name become spaces so it fits on one line of the question.
			stuffName = stuffName.Replace("\r\n"," ");
			stuffName = stuffName.Replace("\n"," ");
			stuffName = stuffName.Replace("  "," ");
			
			// Families 22, 23 and 24 show fixed localized potion names instead of the item's own
			// name.
			if (theStuff.family == 22) {
				stuffName = "[FFD700]"+Localization.instance.Get ("ITEM_POTIONRESPEC");
			}
			if (theStuff.family == 23) {
				stuffName = "[FFD700]"+Localization.instance.Get ("ITEM_POTION_STUFF");
			}
			if (theStuff.family == 24) {
				stuffName = "[FFD700]"+Localization.instance.Get ("ITEM_POTION_HOMEWRAP");
			}
			
			myCalc.showConfirmBox(1,2,gameObject,Localization.instance.Get ("GAME_DROP_TITLE"),Localization.instance.Get ("GAME_DROP_LABEL")+"\n"+color+stuffName+"[FFFFFF] ?");
			
		}
	}
	
	public void checkRetour(int retour) {
		if (retour == 1) {
			if (myCalc.activeItemFamily == 1) {
				myGo = myCalc.Inventory[myCalc.activeItem];
				// Destroy takes effect only at the end of the frame; moving the object under Trash
				// first takes it out of its slot's parent at once, before refreshPanels runs.
				myGo.transform.parent = GameObject.Find ("Trash").transform;
				Destroy (myGo);
				GameObject labelChoice = GameObject.Find ("INVENTORY_ACTIVE");
				UISprite spriteLeftChoice = labelChoice.GetComponent < UISprite > ();
				spriteLeftChoice.enabled = false;
				myCalc.refreshPanels();
				myGo = GameObject.Find ("INV_EMPTY_"+myCalc.activeItem);
				// The slot is cleared and the selection reset so no later action reaches the
				// destroyed object.
				myCalc.Inventory[myCalc.activeItem] = null;
				myCalc.activeItem = 0;
				myCalc.activeItemFamily = 0;
			} else if (myCalc.activeItemFamily == 2) {
				myGo = myCalc.Stash[myCalc.activeItem];
				myGo.transform.parent = GameObject.Find ("Trash").transform;
				Destroy (myGo);
				GameObject labelChoice = GameObject.Find ("STASH_ACTIVE");
				UISprite spriteLeftChoice = labelChoice.GetComponent < UISprite > ();
				spriteLeftChoice.enabled = false;
				myCalc.refreshPanels();
				myGo = GameObject.Find ("STASH_EMPTY_"+myCalc.activeItem);
				myCalc.Stash[myCalc.activeItem] = null;
				myCalc.activeItem = 0;
				myCalc.activeItemFamily = 0;
			}
		} 
		// Runs for every reply, including a refusal.
		myCalc.hideWindow("confirmbox");
		myCalc.showWindow("inventory");
		myCalc.refreshInventoryState(true);
		if (merchantPos)
			myCalc.showWindow ("merchant");
		if (skillsPos)
			myCalc.showWindow ("skills");
		if (stashPos)
			myCalc.showWindow ("stash");
		if (statPos)
			myCalc.showWindow ("statistics");
	}
	
}
