using UnityEngine;
using Xunit;

/// <summary>The rules the game's jobs rest on: regeneration, debuffs, item selection, combat.</summary>
public class RuleTests
{
	const string Town = "CHAPTER_0_TYPE_0";

	[Fact]
	public void HealthAndManaComeBackAtHalfAPointASecondBelowThirtyInTheirStat()
	{
		Play.Hero(Town);
		calculatrice calc = Play.Calc;
		calc.CurrentPlayerHP = 1;
		calc.CurrentPlayerMP = 1;
		Play.Run("wait 2");
		Assert.Equal(2, calc.CurrentPlayerHP);
		Assert.Equal(2, calc.CurrentPlayerMP);
		Play.Run("wait 100");
		Assert.Equal(calc.PlayerHP, calc.CurrentPlayerHP);
	}

	[Fact]
	public void PoisonHurtsEachSecondUntilItWearsOff()
	{
		Play.Hero(Town);
		calculatrice calc = Play.Calc;
		int hp = calc.CurrentPlayerHP = calc.PlayerHP;
		calc.Hero.timedDebuf(1, 3, 2);
		Play.Run("wait 1");
		Assert.True(calc.CurrentPlayerHP < hp);
		Play.Run("wait 4");
		Assert.Equal(0, calc.poisonAmount);
		Assert.False(Play.Get<UISprite>("DEBUF_1").enabled);
	}

	[Fact]
	public void ClickingABagItemSelectsIt()
	{
		Play.Hero(Town);
		Play.Run("click " + Play.Calc.Inventory[1].name);
		Assert.Equal(1, Play.Calc.activeItemFamily);
		Assert.Equal(1, Play.Calc.activeItem);
		Assert.True(Play.Get<UISprite>("INVENTORY_ACTIVE").enabled);
	}

	[Fact]
	public void AKilledMonsterGivesExperience()
	{
		Play.Hero(Town);
		PlayerPrefs.SetInt("SAVE1_25", 1);
		Play.Run("load CHAPTER_1_TYPE_0");
		Play.Run("wait 2");
		for (int i = 0; i < 60 && Play.Calc.PlayerXP == 0; i++)
		{
			if (GameObject.Find("SpawnZone/monster")) Play.Run("tap SpawnZone/monster");
			Play.Run("wait 0.5");
		}
		Assert.True(Play.Calc.PlayerXP > 0);
	}
}
