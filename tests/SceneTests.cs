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
		Play.Run("tap SHOP_ARENA");
		Play.Run("wait 9");
		Assert.Equal("ARENA_LV1 60", Play.Label("LV1Label"));
		Play.Run("click LV1Play");
		Play.Run("wait 2");
		Assert.Equal("CHAPTER_9_TYPE_1", Application.loadedLevelName);
		Assert.Equal(90, Play.Calc.PlayerGold);
	}

	[Fact]
	public void TheCharacterSheetBagAndSpellBookCloseAndFreeTheHero()
	{
		Play.Hero(Town);
		foreach (string w in new[] { "CHARACTER:UIStats:STATS", "BACKPACK:UIInventory:INVENTORY", "SPELLBOOK:UISkills:SKILLS" })
		{
			string[] n = w.Split(':');
			Play.Run("click BUTTON_" + n[0]);
			Assert.NotEqual(-3000, Play.At(n[1]).x);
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
		Assert.Equal(1000, Play.At("UIOptions").y);
		Play.Run("click Play");
		Play.Run("wait 0.2");
		Assert.Equal("charselection", Application.loadedLevelName);
	}
}
