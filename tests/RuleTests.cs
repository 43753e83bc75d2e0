/*
 * Each test starts the town with Play's new hero, writes the shared calculatrice's health, mana or
 * debuff values directly, advances game time with wait and checks how those values have changed.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the game's jobs rest on: regeneration and debuffs.</summary>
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
		// Starting from 1 point, two seconds at half a point a second give exactly 2 in each stat.
		Play.Run("wait 2");
		Assert.Equal(2, calc.CurrentPlayerHP);
		Assert.Equal(2, calc.CurrentPlayerMP);
		calc.CurrentPlayerHP = calc.PlayerHP;
		Play.Run("wait 2");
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
		// The first debuff icon must go dark as well as the poison amount reaching zero.
		Assert.False(Play.Get<UISprite>("DEBUF_1").enabled);
	}
}
