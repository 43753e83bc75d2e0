/*
 * Runs an arena as a timed chain of coroutines: after a five-second intro, a per-second countdown
 * leads into each wave, RunWave spawns enemies, and CheckWave polls until none remain before
 * moving to the next wave or ending. The arena object and its chest are parked far off at
 * (-1000,-1000,-1000) until the final wave is cleared, and won then puts both back. The shared
 * calculatrice is set to arena mode with level 0. The player is saved after every wave except the
 * last.
 */
using System.Collections;
using UnityEngine;

public class arena : MonoBehaviour
{
	public arenaSpawner[] spawners;

	public potiongenerator[] potions;

	public arenaBossSpawner bossSpawner;

	public UILabel myMessage;

	private Vector3 thisPosition;

	public GameObject chest;

	private Vector3 chestPosition;

	public int difficulty = 1;

	public string levelName = string.Empty;

	public int phases = 10;

	public int timer = 5;

	public int wave = 1;

	private calculatrice myCalc;

	private void Awake()
	{
		this.myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
		this.myCalc.CurrentLevel = 0;
		this.myCalc.arena = true;
		base.StartCoroutine(this.demarrage());
		this.thisPosition = base.transform.localPosition;
		base.transform.localPosition = new Vector3(-1000f, -1000f, -1000f);
		this.chestPosition = this.chest.transform.localPosition;
		this.chest.transform.localPosition = new Vector3(-1000f, -1000f, -1000f);
		this.chest.GetComponent<chestLoot>().myCalc = this.myCalc;
	}

	private IEnumerator demarrage()
	{
		this.myMessage.text = "You entered\n" + this.levelName + "\n[EFEFEF]difficulty : [4169E1]" + this.difficulty;
		yield return new WaitForSeconds(5f);
		base.StartCoroutine(this.compteArebourd());
		yield break;
	}

	private IEnumerator compteArebourd()
	{
		// Each call shows the current number and starts itself again a second later, so a timer of
		// 5 displays 5, 4, 3, 2, 1 and then GO; timer is reset to 5 for the next wave.
		if (this.timer > 0)
		{
			if (this.wave != this.phases)
			{
				this.myMessage.text = string.Concat(new object[]
				{
					"Wave ",
					this.wave,
					" / ",
					this.phases,
					"\n\n[4169E1]",
					this.timer
				});
			}
			else
			{
				this.myMessage.text = "[FFD700]Final wave !\n\n[4169E1]" + this.timer;
			}
			this.timer--;
			yield return new WaitForSeconds(1f);
			base.StartCoroutine(this.compteArebourd());
		}
		else
		{
			this.myMessage.text = "GO !!!";
			this.timer = 5;
			yield return new WaitForSeconds(1f);
			base.StartCoroutine(this.RunWave());
		}
		yield break;
	}

	private IEnumerator RunWave()
	{
		yield return new WaitForSeconds(1f);
		this.myMessage.text = string.Empty;
		if (this.wave == this.phases)
		{
			// The boss level grows with the wave but is capped at ten above the player, so with
			// phases 10 the final wave gives PlayerLevel + 10.
			int monstreLevel = this.myCalc.PlayerLevel + this.wave;
			int nombre = 1;
			if (monstreLevel > this.myCalc.PlayerLevel + 10)
			{
				monstreLevel = this.myCalc.PlayerLevel + 10;
			}
			this.bossSpawner.monsterLevel = monstreLevel;
			this.bossSpawner.toSpawn = nombre;
			this.bossSpawner.spawnMonsters(monstreLevel);
			yield return new WaitForSeconds(5f);
			base.StartCoroutine(this.CheckWave());
		}
		else
		{
			// Worked example: on wave 3 each spawner gets level PlayerLevel + 3 and four enemies;
			// the count stops at 15 and the level at PlayerLevel + 15.
			int monsterLevel = this.myCalc.PlayerLevel + this.wave;
			int number = this.wave + 1;
			if (number > 15)
			{
				number = 15;
			}
			if (monsterLevel > this.myCalc.PlayerLevel + 15)
			{
				monsterLevel = this.myCalc.PlayerLevel + 15;
			}
			for (int i = 0; i < this.spawners.Length; i++)
			{
				this.spawners[i].monsterLevel = monsterLevel;
				this.spawners[i].toSpawn = number;
				this.spawners[i].spawnMonsters(monsterLevel, this.wave);
			}
			yield return new WaitForSeconds(5f);
			base.StartCoroutine(this.CheckWave());
		}
		yield break;
	}

	private IEnumerator CheckWave()
	{
		yield return new WaitForSeconds(0.5f);
		// The end of a wave is detected by searching for any active object named monster, as the
		// boss spawner names its spawns; the search repeats every half second until nothing is
		// found.
		GameObject monster = GameObject.Find("monster");
		if (!monster)
		{
			if (this.wave < this.phases)
			{
				this.myMessage.text = "Wave over !";
				foreach (potiongenerator potion in this.potions)
				{
					potion.Loot();
				}
				this.myCalc.voidSavePlayer();
				yield return new WaitForSeconds(3f);
				this.wave++;
				this.timer = 5;
				base.StartCoroutine(this.compteArebourd());
			}
			else
			{
				base.StartCoroutine(this.won());
			}
			yield break;
		}
		base.StartCoroutine(this.CheckWave());
		yield break;
	}

	private IEnumerator won()
	{
		this.myMessage.text = "[4169E1]Congratulations !\n\n[EFEFEF]Get the [FFD700]Chest[EFEFEF] and run\nout here to the [FFD700]Obelisk[EFEFEF] !\n";
		this.chest.transform.localPosition = this.chestPosition;
		base.transform.localPosition = this.thisPosition;
		yield return new WaitForSeconds(5f);
		this.myMessage.text = string.Empty;
		yield break;
	}
}
