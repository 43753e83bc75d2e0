/*
 * The hero and the world are tested in dungeon levels, the arena and town. Enter restarts the hero
 * in town, writes the level to SAVE1_25 along with any extra saved ints, loads the scene, waits
 * one second and returns the shared calculatrice. Alive, Distance, Die, MeetTheBoss and Beat are
 * small drivers that the tests reuse. Tests steer the game by writing calculatrice and monster
 * fields directly, advance time with wait, and assert on labels, positions, saved values and the
 * loaded level name. Loops with a step cap wait for a state rather than a fixed time, so a slow
 * event still passes and a missing one fails once the cap is reached.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hero and the world in the dungeon levels and the arena.</summary>
public class WorldTests
{
	const string Town = "CHAPTER_0_TYPE_0";

	/// <summary>Conan enters a level (1 to 12 in CHAPTER_c_TYPE_0, 13) or the arena tier.</summary>
	static calculatrice Enter(string scene, int level = 1, params (string key, int value)[] prefs)
	{
		Play.Hero(Town);
		// SAVE1_25 is written after Play.Hero has reset the values and before the load; the town
		// tests pass 0 here.
		PlayerPrefs.SetInt("SAVE1_25", level);
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		Play.Run("load " + scene);
		Play.Run("wait 1");
		return Play.Calc;
	}

	/// <summary>
	/// Barrels are excluded by monsterName because they also carry the monster component, and only
	/// objects named exactly monster count.
	/// </summary>
	static monster[] Alive() { return Object.FindObjectsOfType(typeof(monster)).Cast<monster>().Where(m => m.name == "monster" && m.monsterName != "Barrel").ToArray(); }

	static float Distance(string a, Vector3 b) { return Vector3.Distance(GameObject.Find(a).transform.position, b); }
	static float Distance(string a, string b) { return Distance(a, GameObject.Find(b).transform.position); }

	/// <summary>The hero dies at the next blow, and the box shows.</summary>
	static void Die(calculatrice calc)
	{
		calc.CurrentPlayerHP = 0;
		// The loop polls in half-second steps, at most ten seconds, until the hero reaches state
		// -10; the extra 1.5 seconds lets the confirm box show.
		for (int i = 0; i < 20 && calc.Hero.currentState != -10; i++) Play.Run("wait 0.5");
		Play.Run("wait 1.5");
	}

	[Fact]
	public void TappingTheFloorWalksTheHeroThere()
	{
		Enter("CHAPTER_1_TYPE_0");
		Play.Run("tap 3 2");
		Play.Run("wait 3");
		// The tap's two numbers are the floor's x and z, and the hero must stop within 0.5 of (3,
		// 0, 2).
		Assert.True(Distance("Hero", new Vector3(3, 0, 2)) < 0.5f);
	}

	[Fact]
	public void AMonsterChasesAndHurtsTheHero()
	{
		Enter("CHAPTER_1_TYPE_0");
		// The wait's output must carry a HUD line of damage to the hero, and a monster must then
		// stand within 1.5.
		Assert.Contains("HUD Hero: -", Play.Run("wait 4"));
		Assert.Contains(Alive(), m => Distance("Hero", m.transform.position) < 1.5f);
	}

	[Fact]
	public void AKilledMonsterGivesXPAndItsGoldIsPickedUp()
	{
		calculatrice calc = Enter("CHAPTER_1_TYPE_0");
		// With this seed the first two monsters felled leave gold.
		Random.seed = 2;
		// At most four rounds of tapping the zone's monster, stopping at two kills.
		for (int i = 0; i < 4 && calc.monsterKills < 2; i++)
		{
			Play.Run("tap SpawnZone/monster");
			Play.Run("wait 2");
		}
		Assert.Equal(2, calc.monsterKills);
		// Two kills give 80 XP, 40 each, the same 40 a single missile kill gives later in this
		// file.
		Assert.Equal(80, calc.PlayerXP);
		Assert.NotNull(GameObject.Find("SpawnZone/LOOTED"));
		Play.Run("tap lootGold");
		Play.Run("wait 1");
		Assert.Equal(2, calc.PlayerGold);
		Assert.Null(GameObject.Find("lootGold"));
		// The felled monsters' floating texts leave with them.
		Play.Run("wait 5");
		// Assert.True on a Unity object is false once that object is destroyed, so every floating
		// text must still follow a live target.
		Assert.All(Object.FindObjectsOfType(typeof(UIFollowTarget)).Cast<UIFollowTarget>(), f => Assert.True(f.target));
	}

	[Fact]
	public void TheDeadHeroLosesGoldOrXPAndStartsAgainAtTheEntry()
	{
		calculatrice calc = Enter("CHAPTER_1_TYPE_0");
		calc.PlayerGold = 1000;
		calc.PlayerXP = 200;
		Die(calc);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("GAME_MONSTER_KILL", Play.Label("ConfirmBoxTitle"));
		Assert.Equal("LOST_XP", Play.Label("ConfirmButtonNoLabel"));
		// Paying in gold takes 50 of the 1000, leaving 950, and the hero restarts at SPAWN_FROMUP.
		Assert.Contains("LOST_GOLD -50", Play.Run("click ConfirmButtonYes"));
		Assert.Equal(950, calc.PlayerGold);
		Assert.True(Distance("Hero", "SPAWN_FROMUP") < 0.1f);
		Die(calc);
		Play.Run("click ConfirmButtonNo");
		// The second death paid in XP takes 10 of the 200, leaves the gold at 950 and restores
		// time to 1.
		Assert.Equal(190, calc.PlayerXP);
		Assert.Equal(950, calc.PlayerGold);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void DyingInTheArenaSendsTheHeroBackToTown()
	{
		Play.Hero("CHAPTER_9_TYPE_1");
		calculatrice calc = Play.Calc;
		calc.PlayerGold = 1000;
		// One blow equal to the maximum HP, with no source, kills the hero in the arena.
		calc.Hero.takeDamages(calc.PlayerHP, null);
		Play.Run("wait 2");
		Assert.Equal("ARENA_GET_KILLED", Play.Label("ConfirmBoxTitle"));
		Play.Run("click ConfirmButtonClose");
		Play.Run("wait 2");
		Assert.Equal(Town, Application.loadedLevelName);
		// An arena death costs no gold: the 1000 is still there back in town.
		Assert.Equal(1000, Play.Calc.PlayerGold);
	}

	[Fact]
	public void AStruckBarrelBreaks()
	{
		Enter("CHAPTER_1_TYPE_0");
		Play.Run("tap AllBarrels/monster");
		Play.Run("wait 2.5");
		// The broken piece shows while the barrel model is removed, and five seconds later the
		// whole DestroyedBarrel is gone.
		Assert.NotNull(GameObject.Find("AllBarrels/DestroyedBarrel"));
		Assert.True(Play.Get<Renderer>("AllBarrels/DestroyedBarrel/BarrelBroken").enabled);
		Assert.Null(GameObject.Find("AllBarrels/DestroyedBarrel/BarrelModel"));
		Play.Run("wait 5");
		Assert.Null(GameObject.Find("AllBarrels/DestroyedBarrel"));
	}

	[Fact]
	public void AnOpenedChestDropsABagAtTheHerosLevel()
	{
		calculatrice calc = Enter("CHAPTER_1_TYPE_0");
		Play.Run("tap INTERACT_CHEST");
		Play.Run("wait 5");
		Assert.NotNull(GameObject.Find("LOOTED"));
		Assert.Null(GameObject.Find("INTERACT_CHEST"));
		// The bag's forceLevel must equal the hero's level.
		Assert.Equal(calc.PlayerLevel, Play.Get<lootDrop>("lootBag").forceLevel);
	}

	[Fact]
	public void DraggingALearntSpellOntoAQuickSlotSelectsIt()
	{
		// SAVE1_72 follows the 51 + spell pattern for spell 21, so spell 22 stays unlearnt here.
		calculatrice calc = Enter("CHAPTER_1_TYPE_0", 1, ("SAVE1_72", 1));
		Play.Run("click BUTTON_SPELLBOOK");
		Play.Run("drag SpellIcon21 BOXBG1");
		Assert.NotNull(GameObject.Find("SPELLCAST1"));
		Assert.Equal(21, calc.Hero.SPELL1);
		Assert.Equal(21, calc.Hero.attackSpell);
		Assert.Equal(Play.At("BOXBG1"), Play.At("ACTIVE_SPELL_SELECTOR"));
		Play.Run("drag SpellIcon22 BOXBG2");
		// Dropping unlearnt spell 22 makes no cast button and sends its icon back to local zero.
		Assert.Null(GameObject.Find("SPELLCAST2"));
		Assert.Equal(Vector3.zero, Play.At("SpellIcon22"));
	}

	[Fact]
	public void AMissileSpellFliesToTheTargetedMonster()
	{
		calculatrice calc = Enter("CHAPTER_1_TYPE_0", 1, ("SAVE1_31", 21), ("SAVE1_72", 1));
		Play.Run("wait 3");
		Play.Run("click BUTTON_TARGET");
		// After the second press, the selected monster must be within 1.5 of the hero.
		Play.Run("click BUTTON_TARGET");
		monster mob = calc.Hero.CibleToHurt;
		Assert.True(Distance("Hero", mob.transform.position) < 1.5f);
		Play.Run("click SPELLCAST1");
		// The cast leaves 3 mana, and the kill gives 40 XP, shown as 40/400 on the character
		// sheet.
		Assert.Equal(3, calc.CurrentPlayerMP);
		Assert.NotNull(GameObject.Find("1_light_missile"));
		Play.Run("wait 1");
		Assert.True(mob.HP < 0);
		Assert.Equal(40, calc.PlayerXP);
		Play.Run("click BUTTON_CHARACTER");
		Assert.Equal("40/400", Play.Label("STATS_XP"));
	}

	[Fact]
	public void AMeleeSwingHurtsEachMonsterInReachAndCostsTheManaOfItsSkillsLevel()
	{
		// Skill 13 at level 3 while skill 12 is not learnt, and skill 17 at level 2.
		calculatrice calc = Enter("CHAPTER_1_TYPE_0", 1, ("SAVE1_0", 3), ("SAVE1_31", 13), ("SAVE1_64", 3), ("SAVE1_32", 17), ("SAVE1_68", 2));
		Play.Run("wait 3");
		Play.Run("click SPELLCAST1");
		// The swing reaches two monsters side by side: each takes its own hit.
		monster target = Play.Get<monster>("SpawnZone/monster"), other = Alive().First(m => m != target);
		foreach (monster m in new[] { target, other })
		{
			// Both monsters stand 1.5 on the hero's +x side with 1000 HP each, so one swing can
			// wound them but not kill them.
			m.transform.position = GameObject.Find("Hero").transform.position + new Vector3(1.5f, 0, 0);
			m.HP = 1000;
		}
		calc.CurrentPlayerMP = 11;
		Play.Run("tap SpawnZone/monster");
		Play.Run("wait 1");
		// Exactly 11 mana is drained to 0 by the swing, and the info for (3, 3) must list both 11
		// and 14.
		Assert.Equal(0, calc.CurrentPlayerMP);
		Assert.True(target.HP < 1000 && other.HP < 1000);
		string info = calc.getSpellsInfo_melee(3, 3);
		Assert.Contains("STATS_MP [FFFFFF]11\r\n", info);
		Assert.Contains("STATS_MP [FFFFFF]14\r\n", info);
		Play.Run("wait 1");
		Play.Run("click SPELLCAST2");
		calc.CurrentPlayerMP = 15;
		Play.Run("tap SpawnZone/monster");
		Play.Run("wait 1");
		Assert.Equal(0, calc.CurrentPlayerMP);
		// The second slot's swing drains exactly 15 mana, matching the info for (7, 2).
		Assert.Contains("STATS_MP [FFFFFF]15\r\n", calc.getSpellsInfo_melee(7, 2));
	}

	[Fact]
	public void WithoutManaNoSpellIsCast()
	{
		calculatrice calc = Enter("CHAPTER_1_TYPE_0", 1, ("SAVE1_31", 21), ("SAVE1_72", 1));
		// One point of mana is too little for spell 21, and the point is kept.
		calc.CurrentPlayerMP = 1;
		Play.Run("click SPELLCAST1");
		Assert.Contains("MSG_NOMANA", Play.Run("tap SpawnZone/monster"));
		Assert.Null(GameObject.Find("1_light_missile"));
		Assert.Equal(1, calc.CurrentPlayerMP);
	}

	[Fact]
	public void ARitualFromTheFastBarBoostsTheHero()
	{
		calculatrice calc = Enter("CHAPTER_1_TYPE_0", 1, ("SAVE1_83", 1));
		// SAVE1_83 follows the 51 + spell pattern for spell 32, so the button of spell 33 stays
		// disabled.
		Assert.False(Play.Get<UIButton>("FastSpell33").isEnabled);
		Play.Run("click FastSpell32");
		Play.Run("wait 0.1");
		Assert.True(calc.BoostArmor);
		// The ritual sets an armor boost of 27, leaves 2 mana and lights BOOST_32; its effect on
		// the hero is gone after eight seconds.
		Assert.Equal(27, calc.armorBoostAmount);
		Assert.Equal(2, calc.CurrentPlayerMP);
		Assert.True(Play.Get<UISprite>("BOOST_32").enabled);
		Assert.NotNull(GameObject.Find("Hero/2_armorRitual"));
		Play.Run("wait 8");
		Assert.Null(GameObject.Find("Hero/2_armorRitual"));
	}

	[Fact]
	public void TheBuffBarSlidesAwayAndComesBackByItself()
	{
		Enter("CHAPTER_1_TYPE_0", 1, ("SAVE1_83", 1));
		Play.Run("wait 4");
		Assert.Equal(0, Play.At("FastBar").x);
		Play.Run("click FB_Switch");
		Play.Run("wait 0.6");
		// After the switch, the bar sits at x -550 with a left arrow, and within five seconds it
		// is back at 0 with a right arrow.
		Assert.Equal(-550, Play.At("FastBar").x);
		Assert.Equal("button_left", Play.Get<UISprite>("FB_Switch").spriteName);
		Play.Run("wait 5");
		Assert.Equal(0, Play.At("FastBar").x);
		Assert.Equal("button_right", Play.Get<UISprite>("FB_Switch").spriteName);
	}

	[Fact]
	public void TheTargetButtonCyclesThroughTheMonstersNearby()
	{
		calculatrice calc = Enter("CHAPTER_1_TYPE_0");
		Play.Run("click BUTTON_TARGET");
		GameObject first = calc.Hero.Attacked;
		Play.Run("click BUTTON_TARGET");
		Assert.NotSame(first, calc.Hero.Attacked);
		Assert.Same(calc.Hero.Attacked.transform, Play.Get<targetArea>("TargetArea").CIBLE.parent);
		Play.Run("click BUTTON_TARGET");
		// With the monsters near the spawn, the third press returns to the first target, so the
		// cycle here holds two, and the HP display follows the choice.
		Assert.Same(first, calc.Hero.Attacked);
		Assert.Same(first, Play.Get<ShowHP>("TargetHP").CIBLE);
	}

	[Fact]
	public void AZoneSpawnsItsMonstersOnceTheHeroIsNear()
	{
		Play.Hero(Town);
		PlayerPrefs.SetInt("SAVE1_25", 1);
		Play.Run("load CHAPTER_1_TYPE_0");
		// No monster exists at the load, some exist a second later, and all stand within ±3 of
		// their zone on local x.
		Assert.Empty(Alive());
		Play.Run("wait 1");
		Assert.NotEmpty(Alive());
		Assert.All(Alive(), m => Assert.InRange(m.transform.localPosition.x, -3, 3));
	}

	/// <summary>The monsters that come at the hero fall until the boss finds him and speaks.</summary>
	static void MeetTheBoss()
	{
		// The loop runs at most 40 quarter-second steps and stops as soon as the story label has
		// text; bosses are never struck.
		for (int i = 0; i < 40 && Play.Label("Story_Label") == ""; i++)
		{
			foreach (monster m in Alive().Where(m => !m.isBoss && m.mode > 0)) m.takeDamages(m.HP);
			Play.Run("wait 0.25");
		}
	}

	[Fact]
	public void TheKingAppearsOnLevelFourAndHisDeathIsSaved()
	{
		Enter("CHAPTER_1_TYPE_0", 4);
		monster king = Play.Get<monster>("BossSpawner/monster");
		Assert.Equal("King Lefaric", king.monsterName);
		MeetTheBoss();
		Assert.Equal("STORY_13", Play.Label("Story_Label"));
		Play.Run("click BUTTON_STORY_CLOSE");
		int loot = Object.FindObjectsOfType(typeof(lootDrop)).Length;
		// With 1 HP left, one tap kills the king.
		king.HP = 1;
		Play.Run("tap BossSpawner/monster");
		Play.Run("wait 2");
		Assert.Equal(4, Play.Calc.CurrentLevel);
		// The death sets SAVE1_37 and fight_4 to 1, turns off the quest mark and adds five loot
		// drops; after a reload, BossSpawner is gone.
		Assert.Equal(1, PlayerPrefs.GetInt("SAVE1_37"));
		Assert.Equal(1, PlayerPrefs.GetInt("fight_4"));
		Assert.False(Play.Get<UISprite>("QUEST1ON").enabled);
		Assert.Equal(loot + 5, Object.FindObjectsOfType(typeof(lootDrop)).Length);
		Play.Run("load CHAPTER_1_TYPE_0");
		Play.Run("wait 1");
		Assert.Null(GameObject.Find("BossSpawner"));
	}

	[Fact]
	public void KillingDagonOpensTheWayHomeAndRaisesTheMode()
	{
		// Level 13 is entered with SAVE1_37 set to 1 and SAVE1_23 set to 13.
		calculatrice calc = Enter("CHAPTER_4_TYPE_1", 13, ("SAVE1_37", 1), ("SAVE1_23", 13));
		MeetTheBoss();
		Assert.Equal("STORY_16", Play.Label("Story_Label"));
		Play.Run("click BUTTON_STORY_CLOSE");
		Play.Get<monster>("BossSpawner/monster").HP = 1;
		Play.Run("tap BossSpawner/monster");
		Play.Run("wait 2");
		// Dagon's death clears SAVE1_37, sets the mode to 1, resets the deepest explored level to
		// 0, removes the stairs up and moves the way home into place.
		Assert.Equal(0, PlayerPrefs.GetInt("SAVE1_37"));
		Assert.Equal(1, PlayerPrefs.GetInt("fight_13"));
		Assert.Equal(1, calc.PlayerMode);
		Assert.Equal(0, calc.PlayerMaxLevelExplored);
		Assert.Null(GameObject.Find("AREA_LEVELUP"));
		Assert.Equal(new Vector3(5.5f, -2, 8.8f), Play.At("AREA_LEVEL0"));
		Assert.Equal("STORY_17", Play.Label("Story_Label"));
		Play.Run("click BUTTON_STORY_CLOSE");
		// The loop taps the way home up to three times, four seconds each, until the town loads
		// with SAVE1_25 at 0.
		for (int i = 0; i < 3 && Application.loadedLevelName != Town; i++)
		{
			Play.Run("tap AREA_LEVEL0");
			Play.Run("wait 4");
		}
		Assert.Equal(Town, Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("SAVE1_25"));
	}

	[Fact]
	public void TheStairsLeadOneLevelDownAndUp()
	{
		// The test sets LEVELS_1_3 to 2 and expects the stairs from level 2 to load
		// CHAPTER_1_TYPE_2 as level 3, with the hero at SPAWN_FROMUP.
		Enter("CHAPTER_1_TYPE_0", 2, ("SAVE1_36", 3), ("LEVELS_1_3", 2));
		Play.Run("tap AREA_LEVELDOWN");
		Play.Run("wait 3");
		Assert.Equal("CHAPTER_1_TYPE_2", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("SAVE1_25"));
		Assert.True(Distance("Hero", "SPAWN_FROMUP") < 0.1f);
		Play.Run("tap AREA_LEVELUP");
		Play.Run("wait 3");
		Assert.Equal("CHAPTER_1_TYPE_0", Application.loadedLevelName);
		Assert.True(Distance("Hero", "SPAWN_FROMDOWN") < 0.1f);
	}

	[Fact]
	public void TheStairsOfLevelTwelveWarnBeforeTheLastLevel()
	{
		Enter("CHAPTER_3_TYPE_0", 12, ("SAVE1_36", 13));
		Play.Run("tap AREA_LEVELDOWN");
		Play.Run("wait 2");
		// Going down from level 12 shows the Dagon box first; closing it loads CHAPTER_4_TYPE_1 as
		// level 13.
		Assert.Equal("GAME_DAGON_TITLE", Play.Label("ConfirmBoxTitle"));
		Play.Run("click ConfirmButtonClose");
		Play.Run("wait 2");
		Assert.Equal("CHAPTER_4_TYPE_1", Application.loadedLevelName);
		Assert.Equal(13, PlayerPrefs.GetInt("SAVE1_25"));
	}

	[Fact]
	public void TheShortcutToLevelFiveShowsOnceItIsExplored()
	{
		Enter(Town, 0, ("SAVE1_23", 5));
		// With level 5 explored, the shortcut starts at a y of -10 and reaches -1.11 within three
		// seconds, while the level 9 shortcut is absent.
		Assert.Equal(-10, Play.At("AREA_LEVEL5").y);
		Play.Run("wait 3");
		Assert.Equal(-1.11f, Play.At("AREA_LEVEL5").y);
		Assert.Null(GameObject.Find("AREA_LEVEL9"));
		Play.Run("tap AREA_LEVEL5");
		Play.Run("wait 4");
		Assert.Equal("CHAPTER_2_TYPE_0", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("SAVE1_25"));
	}

	[Fact]
	public void TheTeleportStonesTakeTheHeroToAnExploredLevel()
	{
		Enter(Town, 0, ("SAVE1_23", 2), ("LEVELS_1_2", 3));
		Play.Run("tap AREA_BACK");
		Play.Run("wait 3");
		Assert.Equal(Vector3.zero, Play.At("UITeleport"));
		Assert.Equal(0, Time.timeScale);
		// Only level 2 is explored, so the level 3 button is disabled and its click is refused;
		// LEVELS_1_2 at 3 leads to CHAPTER_1_TYPE_3.
		Assert.False(Play.Get<UIButton>("ButtonCh1L3").isEnabled);
		Assert.Equal("ButtonCh1L3 is disabled", Play.Run("click ButtonCh1L3").Trim());
		Play.Run("click ButtonCh1L2");
		Play.Run("wait 2");
		Assert.Equal("CHAPTER_1_TYPE_3", Application.loadedLevelName);
		Assert.Equal(2, Play.Calc.CurrentLevel);
	}

	/// <summary>Strikes every monster of the wave down, each weakened to one blow.</summary>
	static void Beat()
	{
		// At most 12 rounds, each one setting every live monster to 1 HP, tapping one and waiting
		// half a second, while any active object named monster remains.
		for (int i = 0; i < 12 && GameObject.Find("monster"); i++)
		{
			foreach (monster m in Alive()) m.HP = 1;
			Play.Run("tap monster");
			Play.Run("wait 0.5");
		}
	}

	[Fact]
	public void TheArenaCountsDownThenSendsAWave()
	{
		Play.Hero("CHAPTER_9_TYPE_1");
		calculatrice calc = Play.Calc;
		Assert.Equal("You entered\nArena 1\n[EFEFEF]difficulty : [4169E1]1", Play.Label("ArenaMessage"));
		Play.Run("wait 5");
		// After five seconds the message counts down wave 1 of 10.
		Assert.Equal("Wave 1 / 10\n\n[4169E1]4", Play.Label("ArenaMessage"));
		Play.Run("wait 6.2");
		Assert.Equal(4, Alive().Length);
		// The first wave holds four monsters, each one level above the hero.
		Assert.All(Alive(), m => Assert.Equal(calc.PlayerLevel + 1, m.Level));
		// A wave drawn from the elites keeps one elite a spawner, and each wave has its own.
		foreach (arenaSpawner s in Object.FindObjectsOfType(typeof(arenaSpawner)))
			s.family1 = s.family2 = s.family3 = s.family4 = s.family5 = s.elite1;
		for (int wave = 2; wave < 4; wave++)
		{
			foreach (monster m in Alive()) m.takeDamages(100000);
			// The test waits up to twenty seconds for the next wave to appear, then half a second
			// more for all of it.
			for (int i = 0; i < 40 && Alive().Length == 0; i++) Play.Run("wait 0.5");
			Play.Run("wait 0.5");
			// Wave n holds 2 × (n + 1) monsters: six in wave 2 and eight in wave 3.
			Assert.Equal(2 * (wave + 1), Alive().Length);
			Assert.Equal(2, Alive().Count(m => m.isElite));
		}
	}

	[Fact]
	public void APotionOnItsStandIsPickedUp()
	{
		Play.Hero("CHAPTER_9_TYPE_1");
		calculatrice calc = Play.Calc;
		int potions = calc.PotionHP;
		Play.Run("tap PotionStand/lootPotionHP");
		Play.Run("wait 3");
		Assert.Equal(potions + 1, calc.PotionHP);
		Assert.Equal("" + calc.PotionHP, Play.Label("POTION_HP"));
	}

	[Fact]
	public void TheArenaBossBeatenTheChestAndTheWayOutShow()
	{
		Play.Hero("CHAPTER_9_TYPE_1");
		arena fight = Play.Get<arena>("AREA_LEVEL0");
		// Setting the wave to 10 and the timer to 1 skips ahead to the final wave.
		fight.wave = 10;
		fight.timer = 1;
		Play.Run("wait 4.5");
		Assert.Equal("[FFD700]Final wave !\n\n[4169E1]1", Play.Label("ArenaMessage"));
		Play.Run("wait 2.7");
		Assert.True(Alive().Single().isElite);
		Beat();
		// The loop polls in quarter-second steps, up to five seconds, for the closing message.
		for (int i = 0; i < 20 && Play.Label("ArenaMessage") == ""; i++) Play.Run("wait 0.25");
		Assert.StartsWith("[4169E1]Congratulations !", Play.Label("ArenaMessage"));
		Assert.Equal(new Vector3(0, 0, 12), Play.At("INTERACT_CHEST"));
		// Beating the boss moves the chest to (0, 0, 12) and the way out to (0, 0, -10).
		Assert.Equal(new Vector3(0, 0, -10), Play.At("AREA_LEVEL0"));
	}

	[Fact]
	public void ADailyRewardIsGivenOnceADayAndClosedByItsButton()
	{
		float now = (System.DateTime.Now.Ticks - 621355968000000000) / 10000000;
		// A value 30 × 3600 seconds back puts the last reward 30 hours in the past.
		Play.Hero(Town, ("DATA000", now - 30 * 3600), ("DATA001", 1));
		int potions = Play.Calc.PotionHP;
		Play.Run("wait 1.6");
		Assert.Equal(Vector3.zero, Play.At("Retribution"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Play.Get<UIButton>("RET1Button").isEnabled);
		// The reward adds two health potions, moves DATA001 from 1 to 2 and pauses the game until
		// RewardOK is clicked.
		Assert.Equal(potions + 2, Play.Calc.PotionHP);
		Assert.Equal(2, PlayerPrefs.GetInt("DATA001"));
		Play.Run("click RewardOK");
		Assert.Equal(-3000, Play.At("Retribution").x);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AHeroAboveLevelOneIsAskedForAReviewOnce()
	{
		Play.Hero(Town, ("support", 1));
		PlayerPrefs.SetInt("SAVE1_0", 2);
		Play.Run("load " + Town);
		Play.Run("wait 2");
		Assert.Equal("GAME_REVIEW", Play.Label("ConfirmBoxTitle"));
		Assert.Equal(0, Time.timeScale);
		// Accepting opens a link and saves REVIEWED as 1.
		Assert.Contains("open URL: http://www.amazon.com/", Play.Run("click ConfirmButtonYes"));
		Assert.Equal(1, PlayerPrefs.GetInt("REVIEWED"));
		Play.Run("quit");
		// After a quit, Again rereads the same saved file, and the review box must stay shut.
		Play.Again(Town);
		Play.Run("wait 1");
		Assert.Equal(-3000, Play.At("UIConfirmBox").x);
	}

	[Fact]
	public void InTheHardestModeMonstersHitTwiceAsHardAndAManaShieldTakesItsShare()
	{
		calculatrice calc = Enter("CHAPTER_1_TYPE_0", 1, ("SAVE1_24", 2));
		calc.CurrentPlayerHP = 30;
		calc.Hero.takeDamages(5, null);
		// In mode 2, five damage costs 10 HP: 30 drops to 20.
		Assert.Equal(20, calc.CurrentPlayerHP);
		calc.BoostManashield = true;
		calc.manaShieldAmount = 50;
		calc.CurrentPlayerMP = 5;
		calc.Hero.takeDamages(5, null);
		// The doubled hit of 10 is split: the shield takes the 5 mana, HP loses 5, from 20 to 15,
		// and the empty mana ends the shield.
		Assert.Equal(15, calc.CurrentPlayerHP);
		Assert.Equal(0, calc.CurrentPlayerMP);
		Assert.False(calc.BoostManashield);
	}

	[Fact]
	public void AnEliteTakesThreeQuartersOfAHitAndMonstersTooFarBelowTheHeroGiveNothing()
	{
		calculatrice calc = Enter("CHAPTER_1_TYPE_0");
		Play.Run("wait 0.1");
		monster mob = Alive().First();
		mob.isElite = true;
		mob.HP = 100;
		mob.takeDamages(10);
		// Three quarters of 10 is 7.5, and the elite's 100 HP lands at 93.
		Assert.Equal(93, mob.HP);
		calc.PlayerLevel = mob.Level + 6;
		mob.takeDamages(200);
		Assert.Equal(0, calc.PlayerXP);
		// Six levels above the monster, the kill still counts but gives no XP.
		Assert.Equal(1, calc.monsterKills);
	}

	[Fact]
	public void APooledMissileExplodesEachTimeItIsCast()
	{
		// SAVE1_73 follows the 51 + spell pattern for spell 22; each of the two casts must leave
		// its own ExplosionFire.
		Enter("CHAPTER_1_TYPE_0", 1, ("SAVE1_31", 22), ("SAVE1_73", 1), ("SAVE1_8", 50), ("SAVE1_9", 50), ("CONFIG_QUALITY", 1));
		Play.Run("wait 3");
		for (int i = 0; i < 2; i++)
		{
			Play.Run("click BUTTON_TARGET");
			Play.Run("click BUTTON_TARGET");
			Play.Run("click SPELLCAST1");
			Play.Run("wait 1.5");
		}
		Assert.Equal(2, Object.FindObjectsOfType(typeof(missileStatic)).Count(m => m.name == "ExplosionFire"));
	}

	[Fact]
	public void APooledNatureBallCopiesItselfEachTimeItIsCast()
	{
		Enter("CHAPTER_1_TYPE_0", 1, ("SAVE1_31", 47), ("SAVE1_98", 1), ("SAVE1_8", 200), ("SAVE1_9", 200));
		Play.Run("wait 3");
		for (int cast = 0; cast < 2; cast++)
		{
			Play.Run("click BUTTON_TARGET");
			Play.Run("click SPELLCAST1");
			Play.Run("wait 4.5");
			// Each cast of spell 47 must show five nature balls after 4.5 seconds, and 6.5 more
			// seconds pass before the next cast.
			Assert.Equal(5, Object.FindObjectsOfType(typeof(missileForward)).Count(m => m.name == "7_nature_ball"));
			Play.Run("wait 6.5");
		}
	}

	[Fact]
	public void AConnectedPadMovesTheHeroAndItsButtonSwitchesTheTarget()
	{
		calculatrice calc = Enter("CHAPTER_1_TYPE_0");
		Play.Run("pad");
		Play.Run("wait 3");
		Play.Run("stick 1 0");
		Play.Run("wait 0.5");
		Play.Run("stick 0 0");
		// Half a second of the stick at (1, 0) must carry the hero more than 1 from the origin.
		Assert.True(Distance("Hero", Vector3.zero) > 1);
		Play.Run("click BUTTON_TARGET");
		GameObject first = calc.Hero.Attacked;
		Play.Run("key Joystick1Button0");
		Play.Run("wait 0.1");
		Assert.NotSame(first, calc.Hero.Attacked);
	}

	[Fact]
	public void ATeleporterButtonTakesNoClickBeforeTheTeleporterOpens()
	{
		Enter(Town, 0, ("SAVE1_23", 2), ("LEVELS_1_2", 3));
		// Before the teleporter opens, the button's click is refused as off screen and the town
		// stays loaded.
		Assert.Equal("ButtonCh1L2 is off screen", Play.Run("click ButtonCh1L2").Trim());
		Play.Run("wait 2");
		Assert.Equal(Town, Application.loadedLevelName);
	}
}
