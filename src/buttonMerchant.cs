/*
 * Drives buying from and selling to the merchant through a confirm step. startBuy stores the mode,
 * checks the item that the calculatrice has selected (activeItemFamily and activeItem), and then
 * either sends premium families (500 and up) straight to the unibil component or opens a confirm
 * box with this object as its target. checkRetour then acts on an answer code: it moves the item
 * and the gold, and clears the selection. The two methods share mode, Item and myGo, so
 * checkRetour relies on what the last startBuy left behind. Start must have filled myCalc, hero
 * and StuffDragPanel before either method runs.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class buttonMerchant : MonoBehaviour
{
	/// <summary>
	/// Shared game state: bag slots, merchant stock arrays, gold, potion counts, the selection and
	/// the window calls.
	/// </summary>
	private calculatrice myCalc;


	
	private GameObject 	myGo;
	private itemStuff 	Item;
	private characterControl hero;
	
	
	/// <summary>
	/// Gold before the trade. With p (the price) and s (gold read back after the change),
	/// checkRetour can write v - p, or v + p when selling, back if s differs.
	/// </summary>
	private int v;
	private int p;
	private int s;
	
	private int mode; // 1 = achat, 2 = vente
	
	/// <summary>
	/// Bought bag items are moved under this object so they appear in the draggable bag.
	/// </summary>
	private GameObject StuffDragPanel;

	
	/// <summary>
	/// Find returns null when no object has that name, so Calculatrice, Hero and StuffDragPanel
	/// must exist when Start runs.
	/// </summary>
	void Start()
	{
		StuffDragPanel 	= GameObject.Find("StuffDragPanel");
		
		myCalc			= GameObject.Find("Calculatrice").GetComponent<calculatrice>();  	// on récupère le script calculatrice
		hero			= GameObject.Find("Hero").GetComponent<characterControl>();    	// on récupère le script hero
		
	}

	/// <summary>
	/// mode is set before the early returns, so even a rejected call changes the mode that
	/// checkRetour reads later.
	/// </summary>
	public void startBuy(int merchantMode)
	{
		mode = merchantMode;
		
		// With nothing selected, the call does nothing.
		if (myCalc.activeItemFamily == 0) return;
		if (myCalc.activeItem == 0) return;
		// Buying takes a merchant item (4 to 7) and selling a bag item (1).
		if (mode == 1 ? myCalc.activeItemFamily < 4 : myCalc.activeItemFamily != 1) return;
		
		// Families 4 to 7 each select a merchant array. Given the check above, only family 1 (a
		// sale) reaches the Inventory branch.
		if (myCalc.activeItemFamily == 4) myGo = myCalc.Merchant_weapons[myCalc.activeItem];
		else if (myCalc.activeItemFamily == 5) myGo = myCalc.Merchant_Potions[myCalc.activeItem];
		else if (myCalc.activeItemFamily == 6) myGo = myCalc.Merchant_Magic[myCalc.activeItem];
		else if (myCalc.activeItemFamily == 7) myGo = myCalc.Merchant_Random[myCalc.activeItem];
		else myGo = myCalc.Inventory[myCalc.activeItem];

		// Item is kept for checkRetour, which repeats the same quality test.
		Item		= myGo.GetComponent<itemStuff>();
		
		// A merchant weapon of quality above 1 can only be bought when the SOUNDMODE preference
		// equals 1. Otherwise a close box shows the sorry texts and nothing is offered.
		if (myCalc.activeItemFamily==4 && mode==1 && Item.quality > 1 && PlayerPrefs.GetInt("SOUNDMODE")!=1)
		{
			myCalc.showCloseBox(1, this.gameObject, Localization.instance.Get("GAME_SORRY_TITLE") , Localization.instance.Get("GAME_SORRY_PREMIUM"));  
			return;
		}
		
		// Re-read from the merchant arrays. Any family other than 4 to 6 falls to Merchant_Random,
		// and only 7 can reach it.
		itemStuff shownItem;
		if (mode == 1)
		{
			if (myCalc.activeItemFamily == 4) shownItem = myCalc.Merchant_weapons[myCalc.activeItem].GetComponent<itemStuff>();
			else if (myCalc.activeItemFamily == 5) shownItem = myCalc.Merchant_Potions[myCalc.activeItem].GetComponent<itemStuff>();
			else if (myCalc.activeItemFamily == 6) shownItem = myCalc.Merchant_Magic[myCalc.activeItem].GetComponent<itemStuff>();
			else shownItem = myCalc.Merchant_Random[myCalc.activeItem].GetComponent<itemStuff>();
			
			// Families above 499 are never bought with gold. Each known family passes a product id
			// to unibil and returns with no confirm box. Families 505, 506 and 507 need more than
			// 0, 1 or 3 free bag slots; when short, the later branches reopen the merchant window
			// instead. A family above 513 just returns.
			if (shownItem.family > 499) 
			{		
				if (shownItem.family == 500)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("premiumpackage");
				else if (shownItem.family == 501)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("1000gold"); 
				else if (shownItem.family == 502)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("10000gold"); 
				else if (shownItem.family == 503)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("100000gold");
				else if (shownItem.family == 504)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("respect");				
				
				else if (shownItem.family == 505 && myCalc.GetInventoryNombreRoom()>0)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("gold_item1"); 
				else if (shownItem.family == 506 && myCalc.GetInventoryNombreRoom()>1)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("gold_item2");
				else if (shownItem.family == 507 && myCalc.GetInventoryNombreRoom()>3)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("gold_item3");
				
				else if (shownItem.family == 508)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("gender0");
				else if (shownItem.family == 509)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("gender1"); 
				else if (shownItem.family == 510)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("gender2");
				else if (shownItem.family == 511)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("gender3");	
				else if (shownItem.family == 512)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("lostozrelic");	
				else if (shownItem.family == 513)  GameObject.Find("Unibill").GetComponent<unibil>().Purchase("gempack");		

				
				else if (shownItem.family == 505 && myCalc.GetInventoryNombreRoom()<1)  	{myCalc.hideWindow("all");    myCalc.showWindow("merchant");  }
				else if (shownItem.family == 506 && myCalc.GetInventoryNombreRoom()<2)  	{myCalc.hideWindow("all");    myCalc.showWindow("merchant");  }
				else if (shownItem.family == 507 && myCalc.GetInventoryNombreRoom()<4)  	{myCalc.hideWindow("all");    myCalc.showWindow("merchant");  }
				
				return;
			}
			
			// All windows close before the confirm box opens.
			myCalc.hideWindow("all");
			string s_msg = string.Empty;
			// Families 20 to 30 are potions with localized names. Only 20 to 26 have a line below,
			// so for 27 to 30 s_msg stays empty.
			if (shownItem.family < 20 || shownItem.family > 30)
			{	
				string itemColor;
				// NGUI color tag by quality: 1 and 2 each get their own color, and any other
				// quality gets white.
				if (shownItem.quality == 1) itemColor = "[4169E1]";
				else if (shownItem.quality == 2) itemColor = "[FFD700]";
				else itemColor = "[FFFFFF]";
				// Line breaks inside the name become spaces so that it fits on one line of the
				// box.
				s_msg = Localization.instance.Get("GAME_ITEM") + " \n"+itemColor + shownItem.stuffName.Replace("\n", " ") + "\n[FFFFFF]"+Localization.instance.Get("GAME_PRICE")+"\n[4169E1]" + shownItem.PRICE;
			}
			else 
			{
				if (shownItem.family == 20)	s_msg = Localization.instance.Get("GAME_ITEM") + " \n[FFD700]" + Localization.instance.Get("ITEM_POTIONHP")+"\n[FFFFFF]"+Localization.instance.Get("GAME_PRICE")+"\n[4169E1]" + shownItem.PRICE;
				if (shownItem.family == 21)	s_msg = Localization.instance.Get("GAME_ITEM") + " \n[FFD700]" + Localization.instance.Get("ITEM_POTIONMP")+"\n[FFFFFF]"+Localization.instance.Get("GAME_PRICE")+"\n[4169E1]" + shownItem.PRICE;
				if (shownItem.family == 22)	s_msg = Localization.instance.Get("GAME_ITEM") + " \n[FFD700]" + Localization.instance.Get("ITEM_POTIONRESPEC")+"\n[FFFFFF]"+Localization.instance.Get("GAME_PRICE")+"\n[4169E1]" + shownItem.PRICE;				
				if (shownItem.family == 23)	s_msg = Localization.instance.Get("GAME_ITEM") + " \n[FFD700]" + Localization.instance.Get("ITEM_POTION_STUFF")+"\n[FFFFFF]"+Localization.instance.Get("GAME_PRICE")+"\n[4169E1]" + shownItem.PRICE;				
				if (shownItem.family == 24)	s_msg = Localization.instance.Get("GAME_ITEM") + " \n[FFD700]" + Localization.instance.Get("ITEM_POTION_HOMEWRAP")+"\n[FFFFFF]"+Localization.instance.Get("GAME_PRICE")+"\n[4169E1]" + shownItem.PRICE;		
				if (shownItem.family == 25)	s_msg = Localization.instance.Get("GAME_ITEM") + " \n[FFD700]" + Localization.instance.Get("ITEM_POTION_HP5")+"\n[FFFFFF]"+Localization.instance.Get("GAME_PRICE")+"\n[4169E1]" + shownItem.PRICE;				
				if (shownItem.family == 26)	s_msg = Localization.instance.Get("GAME_ITEM") + " \n[FFD700]" + Localization.instance.Get("ITEM_POTION_MP5")+"\n[FFFFFF]"+Localization.instance.Get("GAME_PRICE")+"\n[4169E1]" + shownItem.PRICE;					
			}
				
			// The prompt shows PRICE. Selling below shows sellPrice instead.
			myCalc.showConfirmBox(1, 2, this.gameObject,  Localization.instance.Get("GAME_BUY_TITLE"), s_msg);
		}
		else
		{
			shownItem = myCalc.Inventory[myCalc.activeItem].GetComponent<itemStuff>();

			string itemColor;
			if (shownItem.quality == 1) itemColor = "[4169E1]";
			else if (shownItem.quality == 2) itemColor = "[FFD700]";
			else itemColor = "[FFFFFF]";
			// CRLF is replaced before LF so that a Windows break gives one space. A single pass of
			// the double-space replace leaves "a    b" (four spaces) as "a  b".
			string itemName = shownItem.stuffName.Replace("\r\n", " ").Replace("\n", " ").Replace("  ", " ");

			myCalc.showConfirmBox(1, 2, this.gameObject, Localization.instance.Get("GAME_SELL_TITLE"), Localization.instance.Get("GAME_ITEM") + " \n"  + itemColor + itemName + "\n[FFFFFF]"+Localization.instance.Get("GAME_PRICE")+"\n[4169E1]" + shownItem.sellPrice);
		
		}
	}
	
	

	/// <summary>
	/// Answer 3 returns to the main window and makes the hero active again. Any other answer
	/// reopens the merchant window. Only answer 1 completes a trade.
	/// </summary>
	public void checkRetour(int retour)
	{
		if (retour == 3)
		{
			myCalc.hideWindow("all");
			myCalc.showWindow("main");
			GameObject.Find("Hero").GetComponent<characterControl>().currentState = playerState.m_Active; 
		}
		else myCalc.showWindow("merchant");

		
		
		// Hidden for every answer.
		myCalc.hideWindow("confirmbox");
		
		if (mode == 1)
		{
			GameObject.Find("MERCHANT_ACTIVE").GetComponent<UISprite>().enabled = false;
			
			// The premium test from startBuy again, using its Item. Forcing retour to 0 means
			// nothing is bought.
			if (myCalc.activeItemFamily==4 && mode==1 && Item.quality > 1 && PlayerPrefs.GetInt("SOUNDMODE")!=1)
			{
				retour = 0;
			}
			
			if (retour ==  1)
			{
				// Finds the first empty bag slot among 1 to 18. A result of 0 means the bag is
				// full, because slot 0 is never chosen.
				int emptyBag = 0;
				for (int i=1; i<19; i++)
				{
					if (myCalc.Inventory[i] == null) 
					{
						emptyBag = i;
						break;
					}
				}
				
				// Potions 20, 21, 25 and 26 only raise counters, so they can be bought with a full
				// bag. For anything else with a full bag, no gold moves, yet the panels refresh
				// and the sound plays.
				if (emptyBag > 0 || Item.family == 20 || Item.family == 21 || Item.family == 25 || Item.family == 26)
				{
					if (myCalc.activeItemFamily == 4) myGo = myCalc.Merchant_weapons[myCalc.activeItem];
					else if (myCalc.activeItemFamily == 5) myGo = myCalc.Merchant_Potions[myCalc.activeItem];
					else if (myCalc.activeItemFamily == 6) myGo = myCalc.Merchant_Magic[myCalc.activeItem];
					else if (myCalc.activeItemFamily == 7) myGo = myCalc.Merchant_Random[myCalc.activeItem];
					
					v 			= myCalc.PlayerGold;
					Item		= myGo.GetComponent<itemStuff>();

					// What goes to the bag leaves its stock: gear, the potions 22 to 24 and the
					// scrolls. The potions that only raise a count stay on sale.
					if (Item.family < 13) myCalc.Merchant_weapons[myCalc.activeItem] = null;
					else if (Item.family > 21 && Item.family < 25) myCalc.Merchant_Potions[myCalc.activeItem] = null;
					else if (Item.family > 100) myCalc.Merchant_Magic[myCalc.activeItem] = null;
					
					// s reads the total back right after the subtraction, for the check at the
					// end.
					myCalc.PlayerGold -= Item.PRICE;
					s 			= myCalc.PlayerGold;
				
					// Gear (below 13) and families 101 to 499 go into the bag and are Init-ed.
					// Potions 22 to 24 also take a bag slot but skip Init.
					if (Item.family < 13 || (Item.family > 100 && Item.family < 500))
					{
						Item.merchantPosition 	= 0;
						Item.invPosition		= emptyBag;
						myCalc.Inventory[emptyBag] = myGo;
						Item.Init();
						myGo.transform.parent	= StuffDragPanel.transform;
						myGo.GetComponent<UIDragPanelContents>().draggablePanel = StuffDragPanel.GetComponent<UIDraggablePanel>();
						// Toggling after the reparent fires OnDisable and then OnEnable on the
						// object's components.
						myGo.SetActive(false);
						myGo.SetActive(true);
					}
					else if (Item.family == 20) myCalc.PotionHP ++;
					else if (Item.family == 21) myCalc.PotionMP ++;
					else if (Item.family > 21 && Item.family < 25)
					{
						Item.merchantPosition 	= 0;
						Item.invPosition		= emptyBag;
						myCalc.Inventory[emptyBag] = myGo;
						myGo.transform.parent	= StuffDragPanel.transform;
						myGo.GetComponent<UIDragPanelContents>().draggablePanel = StuffDragPanel.GetComponent<UIDraggablePanel>();
						myGo.SetActive(false);
						myGo.SetActive(true);
					}
					else if (Item.family == 25) myCalc.PotionHP += 5;
					else if (Item.family == 26) myCalc.PotionMP += 5;
					
					
					// For example, v = 500 and PRICE = 120: if PlayerGold does not read back 380,
					// it is set to 380.
					p 			= Item.PRICE;
					
					if (v - p != s)  myCalc.PlayerGold = v - p;
				}
				
				// Runs for every confirmed purchase, including one that the full-bag test blocked.
				myCalc.staticPanel(false);
				myCalc.refreshPanels();
				hero.PlaySound(44);
				
			}
		}
		else if (mode == 2)
		{
			
			// v holds the gold before the sale, and is used in the v + p check.
			v = myCalc.PlayerGold;
			
			if (retour ==  1)
			{
				myGo			= myCalc.Inventory[myCalc.activeItem];
				// Destroy only takes effect at the end of the frame, so the object is moved out of
				// the bag hierarchy at once.
				myGo.transform.parent = GameObject.Find("Trash").transform;
				Item 			= myGo.GetComponent<itemStuff>();

				myCalc.PlayerGold += Item.sellPrice;
				// Sale money also adds to totalGold, and raises maxGold whenever the new balance
				// beats it.
				myCalc.totalGold += Item.sellPrice;
				
				if (myCalc.PlayerGold > myCalc.maxGold)
				{
					myCalc.maxGold	 = myCalc.PlayerGold;
				}
				
				Destroy(myGo);
				
				// Item can still be read here, because the destruction has not happened yet.
				p 				= Item.sellPrice;
				s				= myCalc.PlayerGold;
				
				
				// The sold slot is emptied, and the selection is cleared at once.
				myCalc.Inventory[myCalc.activeItem] = null; 
				myCalc.activeItem = 0;
				myCalc.activeItemFamily = 0;
				
				hero.PlaySound(44);
				if (v + p != s)  myCalc.PlayerGold = v + p;
			}
		}
		
		// The selection is cleared for every answer and mode.
		myCalc.activeItemFamily = 0;
		myCalc.activeItem = 0;
		
		myCalc.refreshMerchantState();
		myCalc.refreshInventoryState(true);
	}
}
