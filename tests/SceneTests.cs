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
}
