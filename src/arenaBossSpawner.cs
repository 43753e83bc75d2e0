/*
 * Spawns elite enemies at random points inside a rectangle marked by two child objects. Start
 * caches the hero, calculatrice and targeting objects and measures the rectangle, so it must have
 * run before spawnMonsters is called. Each spawn is parented to this transform, named monster, and
 * given stats from the calculatrice for one level above the requested one.
 */
using System;
using UnityEngine;

public class arenaBossSpawner : MonoBehaviour
{
	private calculatrice myCalc;

	private characterControl Hero;

	private Transform player;

	private targetArea autoTargeting;

	private Transform thisTransform;

	public GameObject[] arrayToSpawn;

	private float distanceX;

	private float distanceZ;

	private float startX;

	private float startZ;

	public int monsterLevel = 1;

	public int toSpawn;

	private GameObject Monster;

	private monster monsterStats;

	private int qualityMonster;

	private GameObject boundary1;

	private GameObject boundary2;

	private bool isQual;

	/// <summary>
	/// Drops cached references and prefab slots when the spawner is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		this.myCalc = null;
		this.Hero = null;
		this.player = null;
		this.autoTargeting = null;
		for (int i = 0; i < this.arrayToSpawn.Length; i++)
		{
			if (this.arrayToSpawn[i])
			{
				this.arrayToSpawn[i] = null;
			}
		}
		this.Monster = null;
		this.monsterStats = null;
		this.boundary1 = null;
		this.boundary2 = null;
	}

	private void Start()
	{
		this.Hero = GameObject.Find("Hero").GetComponent<characterControl>();
		this.myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
		this.autoTargeting = GameObject.Find("TargetArea").GetComponent<targetArea>();
		this.player = GameObject.Find("Hero").transform;
		this.thisTransform = base.transform;
		// Any positive SOUNDMODE preference sets isQual, which each spawned monster then receives.
		if (PlayerPrefs.GetInt("SOUNDMODE") > 0)
		{
			this.isQual = true;
		}
		foreach (Transform child in this.thisTransform)
		{
			if (child.gameObject.name == "spawn_boundary_1")
			{
				this.boundary1 = child.gameObject;
			}
			else if (child.gameObject.name == "spawn_boundary_2")
			{
				this.boundary2 = child.gameObject;
			}
		}
		// Stores the smaller coordinate as the start and the gap as the extent on each axis;
		// boundary1 x of 10 and boundary2 x of -4 give startX -4 and distanceX 14, so spawns land
		// between x -4 and 10.
		if (this.boundary1.transform.localPosition.x > this.boundary2.transform.localPosition.x)
		{
			this.distanceX = this.boundary1.transform.localPosition.x - this.boundary2.transform.localPosition.x;
			this.startX = this.boundary2.transform.localPosition.x;
		}
		else
		{
			this.distanceX = this.boundary2.transform.localPosition.x - this.boundary1.transform.localPosition.x;
			this.startX = this.boundary1.transform.localPosition.x;
		}
		if (this.boundary1.transform.localPosition.z > this.boundary2.transform.localPosition.z)
		{
			this.distanceZ = this.boundary1.transform.localPosition.z - this.boundary2.transform.localPosition.z;
			this.startZ = this.boundary2.transform.localPosition.z;
		}
		else
		{
			this.distanceZ = this.boundary2.transform.localPosition.z - this.boundary1.transform.localPosition.z;
			this.startZ = this.boundary1.transform.localPosition.z;
		}
	}

	public void spawnMonsters(int levelToSpawn)
	{
		this.monsterLevel = levelToSpawn;
		// With toSpawn at zero nothing is spawned; otherwise Monster and monsterStats are left
		// pointing at the last instance made.
		for (int i = 0; i < this.toSpawn; i++)
		{
			int toUse = (int)Mathf.Floor(UnityEngine.Random.value * this.arrayToSpawn.Length);
			this.Monster = (UnityEngine.Object.Instantiate(this.arrayToSpawn[toUse]) as GameObject);
			this.Monster.transform.parent = base.transform;
			this.Monster.transform.localPosition = new Vector3(UnityEngine.Random.Range(0f, this.distanceX) + this.startX, 0f, UnityEngine.Random.Range(0f, this.distanceZ) + this.startZ);
			this.Monster.name = "monster";
			this.monsterStats = this.Monster.GetComponent<monster>();
			this.qualityMonster = 0;
			int levToUse = this.monsterLevel;
			// Every spawn is treated as quality 1 and elite, and its level is raised by one before
			// its stats are looked up.
			this.qualityMonster = 1;
			this.monsterStats.isElite = true;
			levToUse++;
			this.monsterStats.isQual = this.isQual;
			this.monsterStats.Level = levToUse;
			this.monsterStats.player = this.player;
			this.monsterStats.myCalc = this.myCalc;
			this.monsterStats.Hero = this.Hero;
			this.monsterStats.autoTargeting = this.autoTargeting;
			this.monsterStats.HP = this.myCalc.getMonsterHP(levToUse, this.qualityMonster);
			// Low-level players face weaker enemies: HP is divided by 6 minus the player level and
			// rounded up, so level 1 divides by 5 and level 3 by 3.
			if (this.myCalc.PlayerLevel < 4)
			{
				this.monsterStats.HP = (int)Mathf.Ceil((float)this.monsterStats.HP / (6 - this.myCalc.PlayerLevel));
			}
			this.monsterStats.XP = this.myCalc.getMonsterXP(levToUse, this.qualityMonster);
			// Damage bounds are cut to 80% and rounded up; a maximum of 12 becomes 9.6 and then
			// 10.
			this.monsterStats.damageLow = (int)Mathf.Ceil(this.myCalc.getMonsterMinDamage(levToUse, this.qualityMonster) * 0.8f);
			this.monsterStats.damageHi = (int)Mathf.Ceil(this.myCalc.getMonsterMaxDamage(levToUse, this.qualityMonster) * 0.8f);
		}
	}
}
