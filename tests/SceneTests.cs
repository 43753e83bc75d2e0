/*
 * Each test starts a scene through Play and drives it with shell commands such as tap, click,
 * wait, load, pad and key. It then reads back the loaded level name, labels, object positions and
 * the shared calculatrice to check one job of the scene's buttons, triggers or stocks. Most tests
 * begin with the hero in town, write saved values such as SAVE1_25 and then load CHAPTER_1_TYPE_0,
 * so the written values are in place when the level starts. Random.seed is set just before the
 * roll it is meant to steer, so its place in each sequence matters. Panels that are shut are
 * checked at an x of -3000, and open ones are checked away from it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs reached through the scene tables' buttons, triggers and stocks.</summary>
public class SceneTests
{
	const string Town = "CHAPTER_0_TYPE_0";

	[Fact]
	public void AnArenaTierIsPaidAndEntered()
	{
		Play.Hero(Town);
		Play.Calc.PlayerGold = 150;
		// The tap sends the hero to the arena shop, and the nine-second wait covers the walk and
		// the panel opening.
		Play.Run("tap SHOP_ARENA");
		Play.Run("wait 9");
		Assert.Equal("ARENA_LV1 60", Play.Label("LV1Label"));
		Play.Run("click LV1Play");
		Play.Run("wait 2");
		Assert.Equal("CHAPTER_9_TYPE_1", Application.loadedLevelName);
		// 150 gold minus the tier price of 60 shown in the label leaves 90.
		Assert.Equal(90, Play.Calc.PlayerGold);
	}

	[Fact]
	public void TheCharacterSheetBagAndSpellBookCloseAndFreeTheHero()
	{
		Play.Hero(Town);
		// Each entry packs the suffix of the open button, the panel object and the stem of the
		// close button, split on ':' below.
		foreach (string w in new[] { "CHARACTER:UIStats:STATS", "BACKPACK:UIInventory:INVENTORY", "SPELLBOOK:UISkills:SKILLS" })
		{
			string[] n = w.Split(':');
			Play.Run("click BUTTON_" + n[0]);
			Assert.NotEqual(-3000, Play.At(n[1]).x);
			// An open panel must leave the game paused. Closing it must restore a time scale of 1,
			// put UIMain back at the origin and return the hero to state 0, and the loop checks
			// this for all three panels in turn.
			Assert.Equal(0, Time.timeScale);
			Play.Run("click BUTTON_" + n[2] + "_CLOSE");
			Assert.Equal(-3000, Play.At(n[1]).x);
			Assert.Equal(Vector3.zero, Play.At("UIMain"));
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(0, Play.Calc.Hero.currentState);
		}
	}

	[Fact]
	public void TheTitlesOptionsCloseAndThenPlayGoesOn()
	{
		Play.Start("title");
		Play.Run("click Options");
		Play.Run("wait 1");
		Play.Run("click OptionsClose");
		Play.Run("wait 1");
		// The one-second waits give the options panel time to move, and when shut it is expected
		// to rest at a y of 1000.
		Assert.Equal(1000, Play.At("UIOptions").y);
		Play.Run("click Play");
		Play.Run("wait 0.2");
		Assert.Equal("charselection", Application.loadedLevelName);
	}

	[Fact]
	public void AMonsterPatrolsThePointsOfItsZone()
	{
		Play.Hero(Town);
		PlayerPrefs.SetInt("SAVE1_25", 1);
		Play.Run("load CHAPTER_1_TYPE_0");
		Play.Run("wait 3");
		// The monster picked is not a barrel, is in mode 0 and stands near the spawn; the loop
		// below stops watching it once it leaves mode 0.
		monster near = Object.FindObjectsOfType(typeof(monster)).Cast<monster>().First(m => m.monsterName != "Barrel" && m.mode == 0 && m.transform.position.x < 10);
		NavMeshAgent walk = near.GetComponent<NavMeshAgent>();
		Vector3 centre = near.transform.parent.position;
		bool arrived = false;
		// The loop runs at most 60 steps of 0.1 seconds, six seconds of game time.
		for (int i = 0; i < 60 && near.mode == 0; i++)
		{
			Play.Run("wait 0.1");
			// A zero destination is taken as no patrol point chosen yet, and that step is skipped.
			if (walk.destination == Vector3.zero) continue;
			// Each patrol point must lie about 4√2 ≈ 5.66 from the zone's parent, compared at one
			// decimal place (5.7), as a point offset by (4, 4) on the floor would be.
			Assert.Equal(4 * System.Math.Sqrt(2), Vector3.Distance(walk.destination, centre), 1);
			// Arrival counts only when the position equals the destination exactly, and a single
			// such step is enough.
			arrived |= near.transform.position == walk.destination;
		}
		Assert.True(arrived);
	}

	[Fact]
	public void ANewHeroMeetsNoMonsterThatShoots()
	{
		Play.Hero(Town);
		PlayerPrefs.SetInt("SAVE1_25", 1);
		Play.Run("load CHAPTER_1_TYPE_0");
		// Ten seconds lets the zone's monsters come at the hero; none may attack from a distance
		// and the hero must survive.
		Play.Run("wait 10");
		monster[] mobs = Object.FindObjectsOfType(typeof(monster)).Cast<monster>().Where(m => m.monsterName != "Barrel").ToArray();
		Assert.NotEmpty(mobs);
		Assert.DoesNotContain(mobs, m => m.distanceAttack);
		Assert.True(Play.Calc.CurrentPlayerHP > 0);
	}

	[Fact]
	public void ARangedMonstersMissilePoisonsBurnsOrStunsTheHero()
	{
		Play.Hero(Town);
		PlayerPrefs.SetInt("SAVE1_25", 1);
		PlayerPrefs.SetInt("SAVE1_0", 3);
		// With this seed the zone by the spawn rolls a family with ranged monsters, which spawn from player level 3.
		Random.seed = 2;
		Play.Run("load CHAPTER_1_TYPE_0");
		// The icons are listed as poison, burn and stun, in the same order as the flags compared
		// at the end.
		UISprite[] icons = { Play.Get<UISprite>("DEBUF_1"), Play.Get<UISprite>("DEBUF_2"), Play.Get<UISprite>("DEBUF_3") };
		// The hero strikes down the monsters that come at him with their blades, until one that shoots does.
		for (int i = 0; i < 80 && !icons.Any(d => d.enabled); i++)
		{
			// Only melee monsters already out of mode 0 are felled, each taking its own HP as
			// damage; the loop ends when any icon lights or after 80 quarter-second steps, twenty
			// seconds.
			foreach (monster m in Object.FindObjectsOfType(typeof(monster)).Cast<monster>().Where(m => m.mode > 0 && !m.distanceAttack)) m.takeDamages(m.HP);
			Play.Run("wait 0.25");
		}
		calculatrice calc = Play.Calc;
		Assert.True(calc.isPoisonned || calc.isBurning || calc.isStun);
		// Each icon's enabled state must equal its own flag, so exactly the icons of the active
		// debuffs show.
		Assert.Equal(new[] { calc.isPoisonned, calc.isBurning, calc.isStun }, icons.Select(d => d.enabled));
	}

	[Theory]
	[InlineData(25, "5_chaos_orb", "1_light_missile")]
	[InlineData(43, "3_fireball", "1_firespark")]
	public void TheChaosOrbAndTheFireballBurstIntoSideMissiles(int spell, string orb, string side)
	{
		Play.Hero(Town);
		// The key SAVE1_(51 + spell) pairs with the spell put in SAVE1_31: 25 gives SAVE1_76 and
		// 43 gives SAVE1_94, the same pair the barrel test sets for the fireball.
		foreach (var (key, value) in new[] { ("SAVE1_25", 1), ("SAVE1_8", 100), ("SAVE1_31", spell), ("SAVE1_" + (51 + spell), 1) }) PlayerPrefs.SetInt(key, value);
		Play.Run("load CHAPTER_1_TYPE_0");
		Play.Run("wait 3");
		Play.Run("click BUTTON_TARGET");
		Play.Run("click SPELLCAST1");
		// The orb exists right after the cast and must be gone within a second.
		Assert.NotNull(GameObject.Find(orb));
		Play.Run("wait 1");
		Assert.Null(GameObject.Find(orb));
		// Between 9 and 18 side missiles of the matching name must be in flight after the burst.
		Assert.InRange(Object.FindObjectsOfType(typeof(missileForward)).Count(m => m.name == side), 9, 18);
	}

	[Fact]
	public void ABarrelsTrapThrowsItsOwnFireballAndTheHerosStillFlies()
	{
		Play.Hero(Town);
		foreach (var (key, value) in new[] { ("SAVE1_25", 1), ("SAVE1_8", 100), ("SAVE1_31", 43), ("SAVE1_94", 1) }) PlayerPrefs.SetInt(key, value);
		Play.Run("load CHAPTER_1_TYPE_0");
		Play.Run("wait 1");
		// With this seed the struck barrel rolls its trap.
		Random.seed = 20;
		Play.Run("tap AllBarrels/monster");
		Play.Run("wait 2.5");
		// The trap's fireball is looked for among the children of the elementalLow pool.
		Assert.Contains(PathologicalGames.PoolManager.Pools["elementalLow"].transform.Cast<Transform>(), t => t.name == "monster_fireball");
		Play.Run("click BUTTON_TARGET");
		// After the trap, the hero's own fireball on the targeted monster must still land and
		// lower its HP.
		monster mob = Play.Calc.Hero.CibleToHurt;
		int hp = mob.HP;
		Play.Run("click SPELLCAST1");
		Play.Run("wait 1");
		Assert.True(mob.HP < hp);
	}

	[Fact]
	public void AHurtHeroDrinksAPotionByClickOrPadUntilNoneIsLeft()
	{
		Play.Hero(Town);
		PlayerPrefs.SetInt("SAVE1_25", 1);
		Play.Run("load CHAPTER_1_TYPE_0");
		// The pad command makes the joystick key used below a second way to drink.
		Play.Run("pad");
		Play.Run("wait 3");
		calculatrice calc = Play.Calc;
		// Click, pad key, then click again; the last drink covers the case of an empty stock if
		// the first two used it up.
		foreach (string drink in new[] { "click BUTTON_POTION_HP", "key Joystick1Button11", "click BUTTON_POTION_HP" })
		{
			int left = calc.PotionHP;
			calc.CurrentPlayerHP = 1;
			Play.Run(drink);
			Play.Run("wait 0.02");
			// The expectations are built from the count before each drink, so they hold for any
			// starting stock: one potion taken and full HP, or, at zero, the count stays 0 and HP
			// stays 1.
			Assert.Equal(left > 0 ? left - 1 : 0, calc.PotionHP);
			Assert.Equal("" + calc.PotionHP, Play.Label("POTION_HP"));
			Assert.Equal(left > 0 ? calc.PlayerHP : 1, calc.CurrentPlayerHP);
		}
		// A mana potion acts at once, with no wait, leaving 1 in stock and mana full.
		Play.Run("click BUTTON_POTION_MP");
		Assert.Equal(1, calc.PotionMP);
		Assert.Equal(calc.PlayerMP, calc.CurrentPlayerMP);
	}

	[Fact]
	public void AnInAppPackOfTheRandomMerchantAsksTheBillingPlugIn()
	{
		Play.Hero(Town, ("STORY1_3", 1));
		Play.Run("tap SHOP_RANDOM");
		Play.Run("wait 6");
		Assert.NotEqual(-3000, Play.At("UIMerchant").x);
		Play.Run("click Pack500");
		// Play.Start clears Unibiller.answerPaid, so the purchase reports not paid.
		Assert.Contains("purchase premiumpackage: not paid", Play.Run("click BUTTON_BUY"));
		Assert.Equal(0, PlayerPrefs.GetInt("SOUNDMODE"));
	}

	[Fact]
	public void EachShopMerchantAndTheStonesAreReachedFromTheSpawnWithoutEnteringAnother()
	{
		// Each goal pairs an object to tap with the hero state expected on arrival; AREA_BACK
		// expects -2 and is exempt from the distance check.
		foreach (string goal in "SHOP_STASH:1 SHOP_ARMORER:2 SHOP_POTION:3 SHOP_RANDOM:4 SHOP_SORCERER:5 SHOP_ARENA:8 SHOP_ENCHANT:9 Stash:0 ARMOR:0 POTIONS:0 RANDOM:0 NPC_wizard:0 AREA_BACK:-2".Split(' '))
		{
			string[] g = goal.Split(':');
			// The hero is restarted for each goal, so every walk begins at the spawn with fresh
			// saved values.
			Play.Hero(Town, ("STORY1_1", 1), ("STORY1_2", 1), ("STORY1_3", 1), ("STORY1_4", 1));
			Play.Run("tap " + g[0]);
			Play.Run("wait 5");
			Assert.Equal(int.Parse(g[1]), Play.Calc.Hero.currentState);
			Assert.True(Vector3.Distance(GameObject.Find("Hero").transform.position, GameObject.Find(g[0]).transform.position) < 0.5f || g[1] == "-2");
		}
		// The last goal, AREA_BACK, leaves the teleport panel open at the origin.
		Assert.Equal(Vector3.zero, Play.At("UITeleport"));
	}
}
