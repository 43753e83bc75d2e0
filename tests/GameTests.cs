/*
 * Plays a hero in the town and in the first dungeon level and checks the character's stats,
 * starting gear, save keys, spawn points and the options window. The checks read PlayerPrefs,
 * labels and positions after Play.Run commands. Play.Hero starts the given scene with a slot 1
 * character named Conan, optionally with extra preferences, and Play.Calc exposes the calculatrice
 * holding the hero's numbers. Checksum rebuilds the VER value that a save of the slot is expected
 * to carry.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class GameTests
{
	const string Town = "CHAPTER_0_TYPE_0";

	/// <summary>
	/// Adds SAVE{slot}_0 to SAVE{slot}_49, leaving out 26, to a start of 16, and returns the
	/// lower-case hex MD5 of the sum's decimal text. For example, if only SAVE1_0 = 1 and SAVE1_19
	/// = 777 held values, the hashed text would be "794".
	/// </summary>
	static string Checksum(int slot)
	{
		int sum = 16;
		for (int i = 0; i < 50; i++) if (i != 26) sum += PlayerPrefs.GetInt("SAVE" + slot + "_" + i);
		return string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(sum.ToString())).Select(b => b.ToString("x2")));
	}

	[Fact]
	public void ANewCharacterGetsItsClassStatsAndStartingGear()
	{
		Play.Hero(Town);
		Assert.Equal("Conan", Play.Label("0_TITLE"));
		Assert.Equal("10", Play.Label("STATS_STR"));
		// Stuff slot 8 holds the starting weapon of family 7, and Inventory slot 1 holds an item
		// of family 24. SAVE1_0 = 1 and a VER1 equal to Checksum(1) show that the new character
		// was saved at once.
		Assert.Equal(7, Play.Calc.Stuff[8].GetComponent<itemStuff>().family);
		Assert.Equal(24, Play.Calc.Inventory[1].GetComponent<itemStuff>().family);
		Assert.Equal(1, PlayerPrefs.GetInt("SAVE1_0"));
		Assert.Equal(Checksum(1), PlayerPrefs.GetString("VER1"));
	}

	[Theory]
	[InlineData(0, "DEX")]
	[InlineData(1, "VIT")]
	[InlineData(3, "INT")]
	public void EachClassStartsStrongInItsOwnStat(int gender, string stat)
	{
		// SAVE1_GENDER picks the class. The hero's total in the given stat, less the starting
		// weapon's bonus in it, must be 10. Both values are read by reflection, from
		// calculatrice's Player<stat> field and itemStuff's <stat> field; for example, gender 1
		// reads PlayerVIT and VIT.
		Play.Hero(Town, ("SAVE1_GENDER", gender));
		itemStuff weapon = Play.Calc.Stuff[8].GetComponent<itemStuff>();
		int total = (int)typeof(calculatrice).GetField("Player" + stat).GetValue(Play.Calc);
		Assert.Equal(10, total - (int)typeof(itemStuff).GetField(stat).GetValue(weapon));
	}

	[Fact]
	public void ASavedCharacterLoadsWithItsSpellsAndItems()
	{
		Play.Hero(Town);
		// These values are written after the character exists, and the town is reloaded so the
		// load reads them back. SAVE1_19 must show as the gold label, and SAVE1_31 = 21 with
		// SAVE1_72 = 2 must give spell 21 at level 2 and a SPELLCAST1 object.
		PlayerPrefs.SetInt("SAVE1_19", 1234);
		PlayerPrefs.SetInt("SAVE1_31", 21);
		PlayerPrefs.SetInt("SAVE1_72", 2);
		Play.Run("load " + Town);
		Play.Run("wait 1");
		Assert.Equal("Conan", Play.Label("STATS_TITLE"));
		Assert.Equal("1234", Play.Label("STATS_GOLD"));
		Assert.Equal("2", Play.Label("level_spell_21"));
		Assert.NotNull(GameObject.Find("SPELLCAST1"));
		Assert.Equal(7, Play.Calc.Stuff[8].GetComponent<itemStuff>().family);
		Assert.Equal(24, Play.Calc.Inventory[1].GetComponent<itemStuff>().family);
	}

	[Fact]
	public void SavingWritesTheChecksumAndLetsTheCloseBoxGo()
	{
		Play.Hero(Town);
		// Gold is changed first, so the checksum written by the save must include 777. After
		// saving, the confirm box is at the origin with its close button enabled; closing it moves
		// the box to an x of -3000 and leaves the options in view.
		PlayerPrefs.SetInt("SAVE1_19", 777);
		Play.Run("click BUTTON_OPTIONS");
		Play.Run("click BUTTON_SAVE");
		Assert.Equal(Vector3.zero, Play.At("UIConfirmBox"));
		Assert.True(Play.Get<UIButton>("ConfirmButtonClose").isEnabled);
		Assert.Equal(Checksum(1), PlayerPrefs.GetString("VER1"));
		Play.Run("click ConfirmButtonClose");
		Assert.Equal(-3000, Play.At("UIConfirmBox").x);
		Assert.Equal(Vector3.zero, Play.At("UIOptions"));
	}

	[Fact]
	public void WithTheWebSaveOnTheCloseButtonWaitsForTheServer()
	{
		// Seeding MUSICVOLUM = 1 makes this the web-save case. The save sent for slot 1 must begin
		// with the name and the VER1 checksum, SAVE1_44 must become 1, and the close button must
		// be enabled after 0.05 s.
		Play.Hero(Town, ("MUSICVOLUM", 1));
		Play.Run("click BUTTON_OPTIONS");
		Play.Run("click BUTTON_SAVE");
		Assert.StartsWith("Conan;" + PlayerPrefs.GetString("VER1") + ";", WebSave.Saves[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("SAVE1_44"));
		Play.Run("wait 0.05");
		Assert.True(Play.Get<UIButton>("ConfirmButtonClose").isEnabled);
	}

	[Theory]
	[InlineData(0, "SPAWNFROM_0")]
	[InlineData(1, "SPAWNFROM_1")]
	[InlineData(5, "SPAWNFROM_Potion")]
	public void InTownTheHeroEntersWhereHeCameFrom(int from, string spawn)
	{
		// SAVE1_36 records where the hero came from: 0 and 1 match SPAWNFROM_0 and SPAWNFROM_1,
		// and 5 matches SPAWNFROM_Potion. The town is reloaded so the key is read again.
		Play.Hero(Town);
		PlayerPrefs.SetInt("SAVE1_36", from);
		Play.Run("load " + Town);
		Play.Run("wait 1");
		Assert.Equal(GameObject.Find(spawn).transform.position, GameObject.Find("Hero").transform.position);
	}

	[Theory]
	[InlineData(0, "SPAWN_FROMUP")]
	[InlineData(2, "SPAWN_FROMDOWN")]
	public void ADungeonLevelIsEnteredFromAboveOrBelowAndSavedAsExplored(int from, string spawn)
	{
		Play.Hero(Town);
		// With SAVE1_25 = 1 and CHAPTER_1_TYPE_0 loaded, SAVE1_36 = 0 places the hero at
		// SPAWN_FROMUP and 2 places him at SPAWN_FROMDOWN. Either way, SAVE1_23 ends at 1,
		// SAVE1_36 at 1, and the sound manager on Chapter 1.
		PlayerPrefs.SetInt("SAVE1_25", 1);
		PlayerPrefs.SetInt("SAVE1_36", from);
		Play.Run("load CHAPTER_1_TYPE_0");
		Play.Run("wait 1");
		Assert.Equal("Chapter 1", SoundManager.currentConnection);
		Assert.Equal(GameObject.Find(spawn).transform.position, GameObject.Find("Hero").transform.position);
		Assert.Equal(1, PlayerPrefs.GetInt("SAVE1_23"));
		Assert.Equal(1, PlayerPrefs.GetInt("SAVE1_36"));
	}

	[Fact]
	public void ALevelWithoutItsEntryMarkerSendsTheHeroBackToTown()
	{
		Play.Hero(Town);
		// Progress 2 with the town scene loaded must reset both SAVE1_25 and SAVE1_36 to 0 and
		// leave the town loaded.
		PlayerPrefs.SetInt("SAVE1_25", 2);
		Play.Run("load " + Town);
		Play.Run("wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("SAVE1_25"));
		Assert.Equal(0, PlayerPrefs.GetInt("SAVE1_36"));
		Assert.Equal(Town, Application.loadedLevelName);
	}

	[Fact]
	public void AFreshHeroIsShownTheHelpArrowsOnTheFirstLevel()
	{
		Play.Hero(Town);
		// After 2 s the arena message names the level and ArrowSkills sits at the origin; 5 s
		// later ArrowSkills is gone and ArrowTarget is at the origin.
		PlayerPrefs.SetInt("SAVE1_25", 1);
		Play.Run("load CHAPTER_1_TYPE_0");
		Play.Run("wait 2");
		Assert.Equal("Entering\n[4169E1]Hero's landing", Play.Label("ArenaMessage"));
		Assert.Equal(Vector3.zero, Play.At("ArrowSkills"));
		Play.Run("wait 5");
		Assert.Null(GameObject.Find("ArrowSkills"));
		Assert.Equal(Vector3.zero, Play.At("ArrowTarget"));
	}

	[Fact]
	public void TheMinimapFollowsItsSavedSetting()
	{
		// Seeded as 1, mmActive gives a disabled minimap. Clicking 06_MAP writes 0, and a reload
		// then enables the minimap, so 1 means off and 0 means on.
		Play.Hero(Town, ("mmActive", 1));
		Assert.False(Play.Get<KGFMapSystem>("KGFMapSystem").minimapEnabled);
		Play.Run("click BUTTON_OPTIONS");
		Play.Run("click 06_MAP");
		Assert.Equal(0, PlayerPrefs.GetInt("mmActive"));
		Play.Run("load " + Town);
		Assert.True(Play.Get<KGFMapSystem>("KGFMapSystem").minimapEnabled);
	}

	[Fact]
	public void TheOptionsWindowPausesAndItsCloseButtonResumes()
	{
		Play.Hero(Town);
		// Opening the options stops time and moves the hero out of state 0. Closing restores a
		// time scale of 1 at once, but state 0 is expected only after a further 0.1 s.
		Play.Run("click BUTTON_OPTIONS");
		Assert.Equal(Vector3.zero, Play.At("UIOptions"));
		Assert.Equal(0, Time.timeScale);
		Assert.NotEqual(0, Play.Calc.Hero.currentState);
		Play.Run("click BUTTON_CLOSE");
		Assert.Equal(Vector3.zero, Play.At("UIMain"));
		Assert.Equal(1, Time.timeScale);
		Play.Run("wait 0.1");
		Assert.Equal(0, Play.Calc.Hero.currentState);
	}

	[Fact]
	public void QuittingAsksFirstAndNoReopensTheOptions()
	{
		Play.Hero(Town);
		Play.Run("click BUTTON_OPTIONS");
		// No returns to the options. Yes shows the loader, and the title must be loaded within 3
		// s.
		Play.Run("click BUTTON_QUIT");
		Assert.Equal(Vector3.zero, Play.At("UIConfirmBox"));
		Play.Run("click ConfirmButtonNo");
		Assert.Equal(Vector3.zero, Play.At("UIOptions"));
		Play.Run("click BUTTON_QUIT");
		Play.Run("click ConfirmButtonYes");
		Assert.Equal(Vector3.zero, Play.At("Loader"));
		Play.Run("wait 3");
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void ForceQuitQuitsAndTheOptionsAreKeptAtTheNextStart()
	{
		Play.Hero(Town);
		Play.Run("click BUTTON_OPTIONS");
		// 05_CAM_FAR is toggled before the force quit, and after Play.Again(Town) its checkbox
		// must read back as checked.
		Play.Run("click 05_CAM_FAR");
		Assert.Contains("quit", Play.Run("click BUTTON_FORCEQUIT"));
		Play.Again(Town);
		Assert.Contains("UICheckbox: checked", Play.Run("show 05_CAM_FAR"));
	}

	/// <summary>
	/// Each row gives the button clicked, the preference it writes, the value expected, the object
	/// shown after a reload, and text that show must contain. QUALITY_LOW writes -1 and
	/// QUALITY_HIGH writes 1 to the same key. BARRES_UP is checked through HP_Base moving to an x
	/// of 400 rather than through the button itself.
	/// </summary>
	[Theory]
	[InlineData("01_MUSIC", "CONFIG_MUSIC", 1, "01_MUSIC", "fantasy_toggle_off")]
	[InlineData("04_QUALITY_LOW", "CONFIG_QUALITY", -1, "04_QUALITY_LOW", "fantasy_toggle_on")]
	[InlineData("04_QUALITY_HIGH", "CONFIG_QUALITY", 1, "04_QUALITY_HIGH", "fantasy_toggle_on")]
	[InlineData("05_CAM_FAR", "CONFIG_CAMERA", 1, "05_CAM_FAR", ": checked")]
	[InlineData("03_CONTROL_JOYSTICK", "CONFIG_CONTROL", 1, "03_CONTROL_JOYSTICK", ": checked")]
	[InlineData("05_BARRES_UP", "BARRE_POSITION", 1, "HP_Base", "at (400.0")]
	[InlineData("08_TARGETBARRELS", "CONFIG_AUTOBARILS", 1, "08_TARGETBARRELS", "fantasy_toggle_off")]
	public void AnOptionIsSavedAndAppliedAgainAtTheNextStart(string button, string key, int value, string shown, string state)
	{
		Play.Hero(Town);
		Play.Run("click BUTTON_OPTIONS");
		Play.Run("click " + button);
		Assert.Equal(value, PlayerPrefs.GetInt(key));
		Play.Run("load " + Town);
		Play.Run("wait 1");
		// The town is reloaded and given 1 s before show is read, so the state shown must come
		// from the saved preference.
		Assert.Contains(state, Play.Run("show " + shown));
	}

	[Fact]
	public void TheStoryPausesAndLocksTheHeroUntilClosed()
	{
		Play.Hero(Town);
		// The quests button opens the story: time stops and the hero is m_Locked until the story's
		// close button brings the time scale back to 1 and the state to m_Active.
		Play.Run("click BUTTON_QUESTS");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(playerState.m_Locked, Play.Calc.Hero.currentState);
		Play.Run("click BUTTON_STORY_CLOSE");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(playerState.m_Active, Play.Calc.Hero.currentState);
	}

	[Fact]
	public void TheTutorialShowsOnce()
	{
		Play.Hero(Town);
		Play.Run("click BUTTON_OPTIONS");
		// Clicking Tutoriel closes it; a second BUTTON_TUTO click leaves it at an x of -3000, so
		// the tutorial does not open again.
		Play.Run("click BUTTON_TUTO");
		Assert.Equal(Vector3.zero, Play.At("Tutoriel"));
		Play.Run("click Tutoriel");
		Play.Run("click BUTTON_TUTO");
		Assert.Equal(-3000, Play.At("Tutoriel").x);
	}

	[Fact]
	public void TownDecorationsMoveEveryFrame()
	{
		Play.Hero(Town);
		// exclamationSmith must turn 24 degrees a second around y, compared to one decimal place,
		// and the fountain's scale must change within the same second.
		float turned = Play.Get<Transform>("exclamationSmith").localEulerAngles.y;
		Vector3 size = Play.Get<Transform>("Fountain").localScale;
		Play.Run("wait 1");
		Assert.Equal(turned + 24, Play.Get<Transform>("exclamationSmith").localEulerAngles.y, 1);
		Assert.NotEqual(size, Play.Get<Transform>("Fountain").localScale);
	}

	[Fact]
	public void ShowTellsWhatTheSoundAndQualityOptionsAndTheDecorationsChange()
	{
		Play.Hero(Town);
		// show reports the turn of exclamationSmith and whether a renderer or an audio source is
		// on. Plant1 stays hidden until high quality is chosen. After the sound option is clicked,
		// the effects source reports muted, and the music click reports the music muted.
		Assert.Contains(", turned (0.0, ", Play.Run("show exclamationSmith"));
		Assert.Contains("Renderer: hidden", Play.Run("show Plant1"));
		Play.Run("click BUTTON_OPTIONS");
		Play.Run("click 04_QUALITY_HIGH");
		Play.Run("click 02_SOUND");
		Assert.Contains("music: muted", Play.Run("click 01_MUSIC"));
		Assert.Contains("Renderer: shown", Play.Run("show Plant1"));
		Assert.Contains("AudioSource: muted", Play.Run("show AUDIO_EFFECTS"));
	}
}
