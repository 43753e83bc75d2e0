/*
 * Tests the home town's shops, stash, enchanter, character sheet, spell book and loot through a
 * few helpers. Hero seeds the four merchant stories as heard; with plain Play.Hero, as in the
 * first test, the story window comes up before the shop. Enter moves the hero onto a shop, Buy
 * selects, buys and confirms, and Drop makes a loot object with a forced level and quality. The
 * asserts then read Calc's gold, potion counts, stock, stash and inventory arrays, along with
 * labels and positions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The items, merchants, enchanter, character sheet and spell book of the home town.</summary>
public class ItemTests
{
	const string Town = "CHAPTER_0_TYPE_0";
	static calculatrice Calc { get { return Play.Calc; } }

	/// <summary>A hero who has heard the merchants' stories.</summary>
	static void Hero() { Play.Hero(Town, ("STORY1_1", 1), ("STORY1_2", 1), ("STORY1_3", 1), ("STORY1_4", 1)); }

	/// <summary>The hero steps into a shop's doorway and waits for its window.</summary>
	static void Enter(string shop)
	{
		// The hero is placed exactly on the shop object, and 0.6 s is the time these tests allow
		// for its window to open.
		GameObject.Find("Hero").transform.position = GameObject.Find(shop).transform.position;
		Play.Run("wait 0.6");
	}

	static itemStuff Item(GameObject[] stock, int slot) { return stock[slot].GetComponent<itemStuff>(); }

	/// <summary>
	/// The three clicks must come in this order, select, buy, then confirm, for a purchase to go
	/// through.
	/// </summary>
	static void Buy(GameObject item)
	{
		Play.Run("click " + item.name);
		Play.Run("click BUTTON_BUY");
		Play.Run("click ConfirmButtonYes");
	}

	/// <summary>What a monster leaves, 3 units before the hero.</summary>
	static void Drop(string loot, int level, int quality = -1)
	{
		// The drop is wired by hand to Calc and the hero, with a default quality of -1. Init is
		// called last so that it runs with the forced level and quality already set.
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("Loots/" + loot));
		go.name = loot;
		go.transform.position = new Vector3(0, 0, 3);
		lootDrop drop = go.GetComponent<lootDrop>();
		drop.myCalc = Calc;
		drop.Hero = Calc.Hero;
		drop.forceLevel = level;
		drop.forceQuality = quality;
		drop.Init();
	}

	[Fact]
	public void WalkingIntoAShopOpensItAndEscapeLeavesIt()
	{
		Play.Hero(Town);
		// The hero stands 3 units short of the potion shop and taps it. Without the stories
		// seeded, story 2 comes first; only after it closes does the merchant open with the potion
		// panel in view and the weapons panel at an x of -1000.
		GameObject.Find("Hero").transform.position = GameObject.Find("SHOP_POTION").transform.position - new Vector3(0, 0, 3);
		Play.Run("tap SHOP_POTION");
		Play.Run("wait 0.6");
		Assert.Equal("STORY_2", Play.Label("Story_Label"));
		Assert.Equal(Vector3.zero, Play.At("UIStory"));
		Play.Run("click BUTTON_STORY_CLOSE");
		Play.Run("wait 0.6");
		// Inside the shop the hero is in state 3; Escape restores the main UI and state 0, which
		// must still hold 0.1 s later.
		Assert.Equal(3, Calc.Hero.currentState);
		Assert.Equal("GAME_RAMONIA", Play.Label("MERCHANT_NAME"));
		Assert.Equal(new Vector3(-162, 250, -10), Play.At("_MERCHANT_POTIONS"));
		Assert.Equal(-1000, Play.At("_MERCHANT_WEAPONS").x);
		Play.Run("key Escape");
		Assert.Equal(Vector3.zero, Play.At("UIMain"));
		Assert.Equal(-3000, Play.At("UIMerchant").x);
		Assert.Equal(0, Calc.Hero.currentState);
		Play.Run("wait 0.1");
		Assert.Equal(0, Calc.Hero.currentState);
	}

	[Fact]
	public void ShopNamesFloatOverTheShopsAndGoBlankInside()
	{
		Hero();
		// Inside any shop, the name labels of the other shops go blank too, as the stash's label
		// shows.
		Assert.Equal("GAME_MALECHIOR", Play.Label("NAME_SHOP_ARMORER/Label"));
		Enter("SHOP_ARMORER");
		Assert.Equal("", Play.Label("NAME_SHOP_STASH/Label"));
		Play.Run("key Escape");
		Assert.Equal("GAME_STASH", Play.Label("NAME_SHOP_STASH/Label"));
	}

	[Fact]
	public void MerchantsGreetTheHeroAndTheStashOpens()
	{
		Hero();
		// POTIONS idles until the hero enters, then salutes; entering the stash opens it and
		// switches POTIONS to talk.
		Assert.Equal("idle", Play.Get<Animation>("POTIONS").playing);
		Enter("POTIONS");
		Assert.Equal("salute", Play.Get<Animation>("POTIONS").playing);
		Enter("Stash");
		Assert.Equal("open", Play.Get<Animation>("Stash").playing);
		Assert.Equal("talk", Play.Get<Animation>("POTIONS").playing);
	}

	[Fact]
	public void BuyingFromEachStockTakesItsPrice()
	{
		Hero();
		Calc.PlayerGold = 10000;
		Enter("SHOP_ARMORER");
		// A quality 1 weapon is picked because quality 2 is refused in the default version. The
		// bought weapon lands in Inventory slot 2, and its PRICE comes off the gold.
		GameObject weapon = Calc.Merchant_weapons.First(w => w && w.GetComponent<itemStuff>().quality == 1);
		Buy(weapon);
		Assert.Equal(weapon, Calc.Inventory[2]);
		Assert.Equal(10000 - weapon.GetComponent<itemStuff>().PRICE, Calc.PlayerGold);
		Play.Run("wait 0.5");
		Play.Run("key Escape");
		Enter("SHOP_POTION");
		// Merchant_Potions[1] adds to PotionHP, bringing it to 3, and updates its own OWNED count
		// instead of moving into the bag. Slot 4 does move into Inventory[3], leaves its stock
		// slot null, and loses the buy price from its text.
		Buy(Calc.Merchant_Potions[1]);
		Assert.Equal(3, Calc.PotionHP);
		Assert.Equal("3", Play.Label("POTION_HP"));
		Assert.EndsWith("GAME_OWNED [FFD700]3)", Item(Calc.Merchant_Potions, 1).myStats.text);
		GameObject potion = Calc.Merchant_Potions[4];
		Buy(potion);
		Assert.Equal(potion, Calc.Inventory[3]);
		Assert.Null(Calc.Merchant_Potions[4]);
		Assert.DoesNotContain("GAME_BUYPRICE", Item(Calc.Inventory, 3).myStats.text);
		Play.Run("wait 0.5");
		Play.Run("key Escape");
		Enter("SHOP_SORCERER");
		// The scroll in Merchant_Magic[4] goes to Inventory[4], leaves its stock slot null, and is
		// reparented under StuffDragPanel.
		GameObject scroll = Calc.Merchant_Magic[4];
		Buy(scroll);
		Assert.Equal(scroll, Calc.Inventory[4]);
		Assert.Null(Calc.Merchant_Magic[4]);
		Assert.Equal(Play.Get<Transform>("StuffDragPanel"), scroll.transform.parent);
	}

	[Fact]
	public void SellingABagItemPaysItsSellPrice()
	{
		Hero();
		Calc.PlayerGold = 10000;
		Enter("SHOP_ARMORER");
		// GenerateAnItem(1) fills Inventory[2], which is the item sold later in this test.
		Calc.GenerateAnItem(1);
		itemStuff item = Item(Calc.Inventory, 2);
		// Buying with a bag item selected, or selling with a stock item selected, starts nothing.
		Play.Run("click " + item.name);
		Assert.DoesNotContain("purchase", Play.Run("click BUTTON_BUY"));
		Play.Run("click " + Calc.Merchant_weapons[1].name);
		Play.Run("click BUTTON_SELL");
		Assert.Equal(-3000, Play.At("UIConfirmBox").x);
		Play.Run("click " + item.name);
		Play.Run("click BUTTON_SELL");
		Assert.Equal("GAME_SELL_TITLE", Play.Label("ConfirmBoxTitle"));
		// The confirm text must end with the sell price in [4169E1] colour. On yes, PlayerGold and
		// the gold label both rise by that price, and slot 2 empties.
		Assert.EndsWith("[4169E1]" + item.sellPrice, Play.Label("ConfirmBoxLabel"));
		Play.Run("click ConfirmButtonYes");
		Assert.Equal(10000 + item.sellPrice, Calc.PlayerGold);
		Assert.Equal("" + (10000 + item.sellPrice), Play.Label("STATS_GOLD"));
		Assert.Null(Calc.Inventory[2]);
	}

	[Fact]
	public void WithoutEnoughGoldNothingIsBought()
	{
		Hero();
		Enter("SHOP_ARMORER");
		GameObject weapon = Calc.Merchant_weapons[1];
		// Gold is set to the lowest stock price. Selecting the weapon at that price turns
		// MERCHANT_ACTIVE on; buying the first dearer weapon turns it off, opens no confirm box,
		// and leaves gold and stock as they were.
		Calc.PlayerGold = Calc.Merchant_weapons.Where(w => w).Min(w => w.GetComponent<itemStuff>().PRICE);
		Play.Run("click " + Calc.Merchant_weapons.First(w => w && w.GetComponent<itemStuff>().PRICE == Calc.PlayerGold).name);
		Assert.True(Play.Get<UISprite>("MERCHANT_ACTIVE").enabled);
		weapon = Calc.Merchant_weapons.First(w => w && w.GetComponent<itemStuff>().PRICE > Calc.PlayerGold);
		int gold = Calc.PlayerGold;
		Buy(weapon);
		Assert.False(Play.Get<UISprite>("MERCHANT_ACTIVE").enabled);
		Assert.Equal(-3000, Play.At("UIConfirmBox").x);
		Assert.Equal(gold, Calc.PlayerGold);
		// This assert holds only while the first weapon dearer than the gold is the one in slot 1.
		Assert.Equal(weapon, Calc.Merchant_weapons[1]);
	}

	[Fact]
	public void AFullBagTakesNoMoreGearButStillPotions()
	{
		Hero();
		Calc.PlayerGold = 10000;
		// Slots 2 to 18 are filled, 17 generated items. After that, gear is refused with no gold
		// taken, but ITEM_POTION_MP5 from Merchant_Potions[7] still goes through and brings
		// PotionMP to 7.
		for (int i = 2; i < 19; i++) Calc.GenerateAnItem(0);
		Enter("SHOP_ARMORER");
		GameObject weapon = Calc.Merchant_weapons.First(w => w && w.GetComponent<itemStuff>().quality == 1);
		Buy(weapon);
		Assert.Equal(10000, Calc.PlayerGold);
		Assert.DoesNotContain(weapon, Calc.Inventory);
		Play.Run("wait 0.5");
		Play.Run("key Escape");
		Enter("SHOP_POTION");
		Play.Run("click " + Calc.Merchant_Potions[7].name);
		Play.Run("click BUTTON_BUY");
		Assert.Contains("ITEM_POTION_MP5", Play.Label("ConfirmBoxLabel"));
		Play.Run("click ConfirmButtonYes");
		Assert.Equal(7, Calc.PotionMP);
	}

	[Fact]
	public void APremiumWeaponIsSoldOnlyInTheFullVersion()
	{
		Hero();
		Calc.PlayerGold = 10000;
		Enter("SHOP_ARMORER");
		// A quality 2 weapon gets GAME_SORRY_PREMIUM and stays out of the bag; with SOUNDMODE = 1,
		// the same purchase puts it in Inventory[2].
		GameObject weapon = Calc.Merchant_weapons.First(w => w && w.GetComponent<itemStuff>().quality == 2);
		Play.Run("click " + weapon.name);
		Play.Run("click BUTTON_BUY");
		Assert.Equal("GAME_SORRY_PREMIUM", Play.Label("ConfirmBoxLabel"));
		Play.Run("click ConfirmButtonClose");
		Assert.Equal(10000, Calc.PlayerGold);
		Assert.DoesNotContain(weapon, Calc.Inventory);
		PlayerPrefs.SetInt("SOUNDMODE", 1);
		Buy(weapon);
		Assert.Equal(weapon, Calc.Inventory[2]);
	}

	[Fact]
	public void DroppingABagItemAsksFirst()
	{
		Hero();
		Play.Run("click BUTTON_BACKPACK");
		// Inventory[1] holds ITEM_POTION_HOMEWRAP. No keeps it; Yes empties the slot and destroys
		// its object, and the inventory panel stays at (569, 6.3, 0).
		GameObject potion = Calc.Inventory[1];
		Play.Run("click " + potion.name);
		Play.Run("click BUTTON_DROP");
		Assert.Equal("GAME_DROP_TITLE", Play.Label("ConfirmBoxTitle"));
		Assert.Contains("ITEM_POTION_HOMEWRAP", Play.Label("ConfirmBoxLabel"));
		Play.Run("click ConfirmButtonNo");
		Assert.Equal(potion, Calc.Inventory[1]);
		Play.Run("click BUTTON_DROP");
		Play.Run("click ConfirmButtonYes");
		Assert.Null(Calc.Inventory[1]);
		Assert.Null(GameObject.Find(potion.name));
		Assert.Equal(new Vector3(569, 6.3f, 0), Play.At("UIInventory"));
	}

	[Fact]
	public void DroppingAStashItemEmptiesItsSlot()
	{
		Hero();
		// The item is built with generateItem, placed by hand in Stash[3] and then initialised.
		// The stash panel shows at (-170, 6.3, 0) and is still there after the drop empties the
		// slot.
		GameObject old = Calc.generateItem(1, 1, 100, 100, 1, 7, 1, 0, 0);
		Calc.Stash[3] = old;
		old.GetComponent<itemStuff>().Init();
		Enter("SHOP_STASH");
		Assert.Equal(new Vector3(-170, 6.3f, 0), Play.At("UIStash"));
		Play.Run("click " + old.name);
		Play.Run("click BUTTON_DROP");
		Play.Run("click ConfirmButtonYes");
		Assert.Null(Calc.Stash[3]);
		Assert.Equal(new Vector3(-170, 6.3f, 0), Play.At("UIStash"));
	}

	[Fact]
	public void TheStatTooltipTellsWhatAStatGivesAndASecondClickHidesIt()
	{
		Hero();
		Play.Run("click BUTTON_CHARACTER");
		// TOOLTIP_1 shows HP regeneration, and TOOLTIP_3 shows damage from strength as floor((STR
		// - 5) × 1.4); for example, STR 10 gives +7. Clicking the same tooltip again moves the
		// bubble to an x of -3000.
		Play.Run("click TOOLTIP_1");
		Assert.Equal("Regen HP : 0.5/sec.", Play.Label("infobulle_label"));
		Assert.Equal(new Vector3(50, 57, 0), Play.At("Infobulle"));
		Play.Run("click TOOLTIP_3");
		Assert.Equal("STATS_DMG +" + Mathf.Floor((Calc.PlayerSTR - 5) * 1.4f), Play.Label("infobulle_label"));
		Play.Run("click TOOLTIP_3");
		Assert.Equal(-3000, Play.At("Infobulle").x);
	}

	[Fact]
	public void EnchantingSpendsGemsOnLevels()
	{
		Hero();
		// With 2 gems held, the price starts at 0 and the enchant button does nothing. One
		// GEM_PLUS shows the NEW_ITEM preview; enchanting then raises the item one level, spends
		// one gem, resets the price to --, and disables the button again.
		Calc.PlayerGems = 2;
		Calc.GenerateAnItem(0);
		itemStuff item = Item(Calc.Inventory, 2);
		int level = item.LEVEL;
		Enter("SHOP_ENCHANT");
		Assert.Equal(new Vector3(569, 6.3f, 0), Play.At("UIInventory"));
		Play.Run("click " + item.name);
		Assert.Equal("0", Play.Label("GEM_PRICE"));
		Assert.Contains("ButtonEnchant is disabled", Play.Run("click ButtonEnchant"));
		Play.Run("click GEM_PLUS");
		Assert.StartsWith("NEW_ITEM", Play.Label("UPGRADE_RESULT"));
		Play.Run("click ButtonEnchant");
		Assert.Equal(level + 1, item.LEVEL);
		Assert.Equal(1, Calc.PlayerGems);
		Assert.Equal("--", Play.Label("GEM_PRICE"));
		Assert.False(Play.Get<UIButton>("ButtonEnchant").isEnabled);
	}

	[Fact]
	public void TheGemPriceStaysBetweenOneAndTheGemsHeldAndCancelResetsIt()
	{
		Hero();
		Calc.PlayerGems = 2;
		Enter("SHOP_ENCHANT");
		itemStuff potion = Item(Calc.Inventory, 1);
		Play.Run("click " + potion.name);
		// Holding 2 gems caps the price at 2, at which point GEM_PLUS is disabled; cancel resets
		// the price to -- without spending any gems.
		Play.Run("click GEM_PLUS");
		Play.Run("click GEM_PLUS");
		Assert.Equal("2", Play.Label("GEM_PRICE"));
		Assert.Contains("GEM_PLUS is disabled", Play.Run("click GEM_PLUS"));
		Play.Run("click GEM_MINUS");
		Assert.Equal("1", Play.Label("GEM_PRICE"));
		Play.Run("click ButtonCancelEnchant");
		Assert.Equal("--", Play.Label("GEM_PRICE"));
		Assert.False(Play.Get<UIButton>("ButtonEnchant").isEnabled);
		Assert.Equal(2, Calc.PlayerGems);
	}

	[Fact]
	public void StatPointsAreSpentAndTakenBackOnlyAsFarAsTheyGo()
	{
		Hero();
		Play.Run("click BUTTON_CHARACTER");
		// STR_MINUS is disabled until a point goes into STR. Four VIT points use up all the points
		// and add 12 HP between them, after which VIT_PLUS is disabled.
		int str = Calc.PlayerSTR, hp = Calc.PlayerHP;
		Assert.Contains("STR_MINUS is disabled", Play.Run("click STR_MINUS"));
		Play.Run("click STR_PLUS");
		Assert.Equal("" + (str + 1), Play.Label("STATS_STR"));
		Play.Run("click STR_MINUS");
		Assert.Equal("" + str, Play.Label("STATS_STR"));
		for (int i = 0; i < 4; i++) Play.Run("click VIT_PLUS");
		Assert.Equal("0", Play.Label("STATS_POINTS"));
		Assert.Equal("" + (hp + 12), Play.Label("STATS_HP"));
		Assert.Contains("VIT_PLUS is disabled", Play.Run("click VIT_PLUS"));
	}

	[Fact]
	public void TheSpellBookShowsATreeAndKeepsSpellsAtThePlayersLevel()
	{
		Hero();
		// Spell 22 is set to 5 by hand, and opening the book brings it back to 1; of the two icons
		// checked, only SpellIcon22 is draggable. The void-magic button moves its panel to (-500,
		// 0, 0) and the melee panel to a y of 1000.
		Calc.PlayerSpells[22] = 5;
		Play.Run("click BUTTON_SPELLBOOK");
		Play.Run("click Button_voidmagic");
		Assert.Equal(new Vector3(-500, 0, 0), Play.At("Panel_VOIDMAGIC"));
		Assert.Equal(new Vector3(-500, 1000, 0), Play.At("Panel_MELEE"));
		Assert.StartsWith("[FFD700]SPELL_21", Play.Label("SPELL_NAME"));
		Assert.Equal("1", Play.Label("level_spell_22"));
		Assert.Equal(1, Calc.PlayerSpells[22]);
		Assert.True(Play.Get<UIDragObject>("SpellIcon22").enabled);
		Assert.False(Play.Get<UIDragObject>("SpellIcon23").enabled);
	}

	[Fact]
	public void AutolootIsRefusedWithoutTheFullVersion()
	{
		Hero();
		Play.Run("click BUTTON_OPTIONS");
		// Without SOUNDMODE, the click gives GAME_SORRY_AUTOLOOT and AUTOLOOT0 stays 0, and
		// closing the box returns to the options. With SOUNDMODE = 1, the same click writes 1 and
		// turns the toggle on.
		Play.Run("click 07_AUTOLOOT_0");
		Assert.Equal("GAME_SORRY_AUTOLOOT", Play.Label("ConfirmBoxLabel"));
		Assert.Equal(0, PlayerPrefs.GetInt("AUTOLOOT0"));
		Play.Run("click ConfirmButtonClose");
		Assert.Equal(Vector3.zero, Play.At("UIOptions"));
		PlayerPrefs.SetInt("SOUNDMODE", 1);
		Play.Run("click 07_AUTOLOOT_0");
		Assert.Equal(1, PlayerPrefs.GetInt("AUTOLOOT0"));
		Assert.Equal("fantasy_toggle_on", Play.Get<UISprite>("07_AUTOLOOT_0").spriteName);
	}

	[Fact]
	public void TappedLootIsPickedUp()
	{
		Hero();
		// Gold loot of level 25 gives 25 gold, and its message may arrive during the wait, so the
		// output of tap and wait is joined before searching. A health potion brings PotionHP to 3,
		// and a bag forced to quality 2 gives an item of quality 1 in Inventory[2].
		Drop("lootGold", 25);
		Assert.Contains("HUD Hero: 25 MSG_GOLD", Play.Run("tap lootGold") + Play.Run("wait 1.5"));
		Assert.Equal(25, Calc.PlayerGold);
		Drop("lootPotionHP", 1);
		Play.Run("tap lootPotionHP");
		Play.Run("wait 0.5");
		Assert.Equal(3, Calc.PotionHP);
		Drop("lootBag", 1, 2);
		Play.Run("tap lootBag");
		Play.Run("wait 0.5");
		Assert.Equal(1, Item(Calc.Inventory, 2).quality);
	}

	[Fact]
	public void APotionIsLeftWhenTwentyAreCarried()
	{
		Hero();
		// At 20 health potions, the tap reports MSG_TOOMANY_POTIONS and the loot stays where it
		// is.
		Calc.PotionHP = 20;
		Drop("lootPotionHP", 1);
		Assert.Contains("HUD Hero: MSG_TOOMANY_POTIONS", Play.Run("tap lootPotionHP") + Play.Run("wait 0.5"));
		Assert.Equal(20, Calc.PotionHP);
		Assert.NotNull(GameObject.Find("lootPotionHP"));
	}

	[Fact]
	public void ABoughtScrollClickedAgainIsLearned()
	{
		Hero();
		Calc.PlayerGold = 10000;
		Enter("SHOP_SORCERER");
		// Merchant_Magic[1] must be of family 111, and buying it puts it in Inventory[2].
		GameObject scroll = Calc.Merchant_Magic[1];
		Assert.Equal(111, scroll.GetComponent<itemStuff>().family);
		Buy(scroll);
		// A second scroll item for spell 11, placed at invPosition 3, shows the spell's current
		// level, so its text must follow the learning.
		itemStuff other = Calc.generateItem(1, 1, 100, 100, 3, 11, -1, 0, 0).GetComponent<itemStuff>();
		other.invPosition = 3;
		other.Init();
		Assert.Contains("GAME_CURRENT_LEVEL [FFD700]1", other.myStats.text);
		// Two clicks learn the scroll: spell 11 goes from 1 to 2, the scroll leaves Inventory[2],
		// and the inventory highlight goes off. After a save, SAVE1_62 and SAVE1_1 both hold 2.
		Play.Run("click " + scroll.name);
		Play.Run("click " + scroll.name);
		Assert.Equal("2", Play.Label("level_spell_11"));
		Assert.Contains("GAME_CURRENT_LEVEL [FFD700]2", other.myStats.text);
		Assert.Null(Calc.Inventory[2]);
		Assert.False(Play.Get<UISprite>("INVENTORY_ACTIVE").enabled);
		Play.Run("key Escape");
		Play.Run("click BUTTON_OPTIONS");
		Play.Run("click BUTTON_SAVE");
		Assert.Equal(2, PlayerPrefs.GetInt("SAVE1_62"));
		Assert.Equal(2, PlayerPrefs.GetInt("SAVE1_1"));
	}

	[Fact]
	public void AScrollIsLeftAboveThePlayersLevelWithoutItsPrerequisiteOrLearnableSpellsAndAtTwenty()
	{
		Hero();
		Play.Run("click BUTTON_BACKPACK");
		// Player level, spells learnt, level of spell 21, spell of the scroll.
		int[][] cases = { new[] { 1, 1, 1, 22 }, new[] { 10, 1, 0, 22 }, new[] { 1, 2, 0, 21 }, new[] { 20, 1, 20, 21 } };
		// Whichever case runs, two clicks must leave the scroll in its slot and leave spell 21,
		// spell 22 and the learnt count unchanged; for example, player level 20 with spell 21
		// already at 20 keeps spell 21 at 20.
		for (int i = 0; i < cases.Length; i++)
		{
			int[] c = cases[i];
			Calc.PlayerLevel = c[0];
			Calc.PlayerSpellsLearnt = c[1];
			Calc.PlayerSpells[21] = c[2];
			itemStuff scroll = Calc.generateItem(1, 1, 100, 100, 3, c[3], -1, 0, 0).GetComponent<itemStuff>();
			// Each case gets its own slot, 2 to 5, so a scroll left over from an earlier case is
			// not overwritten.
			scroll.invPosition = i + 2;
			scroll.Init();
			Play.Run("click " + scroll.name);
			Play.Run("click " + scroll.name);
			Assert.Equal(scroll.gameObject, Calc.Inventory[i + 2]);
			Assert.Equal(c[2], Calc.PlayerSpells[21]);
			Assert.Equal(0, Calc.PlayerSpells[22]);
			Assert.Equal(c[1], Calc.PlayerSpellsLearnt);
		}
	}
}
