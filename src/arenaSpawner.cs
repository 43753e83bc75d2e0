/*
 * Spawns batches of monsters at random points inside a rectangle on the x–z plane, whose opposite
 * corners are two child markers, and sets each monster's stats. Start must run before
 * spawnMonsters, because it looks up the Hero, Calculatrice and TargetArea objects, reads the
 * quality flag and derives the rectangle. Each spawnMonsters call rolls once to pick a prefab
 * family and instantiates toSpawn monsters from it as children of this object. It keeps at most
 * one elite per batch and fills in level, HP, XP and damage from the calculatrice.
 */
using UnityEngine;

public class arenaSpawner : MonoBehaviour
{

	private calculatrice myCalc;
	private characterControl Hero;
	private Transform player;
	private targetArea autoTargeting;
	private Transform thisTransform;

	/// <summary>
	/// Normal prefab families; spawnMonsters picks one array per call, then a random prefab from it
	/// for each monster.
	/// </summary>
	public GameObject[] family1;
	public GameObject[] family2;
	public GameObject[] family3;
	public GameObject[] family4;
	public GameObject[] family5;

    public GameObject[] elite1;
    public GameObject[] elite2;
    public GameObject[] elite3;
    public GameObject[] elite4;

	private GameObject[] arrayToSpawn;

	/// <summary>
	/// Rectangle extents and minimum corner in local space, set once in Start from the two boundary
	/// markers.
	/// </summary>
	private float distanceX;
	private float distanceZ;
	private float startX;
	private float startZ;
	private float alea;

	/// <summary>
	/// Reset to false at the start of every batch and set true when the batch's first elite-flagged
	/// monster is promoted.
	/// </summary>
	private bool spawnedElite = true;

	/// <summary>
	/// Number of monsters instantiated per spawnMonsters call; zero spawns nothing.
	/// </summary>
	public int toSpawn;
	public int monsterLevel = 1;

	private GameObject Monster;
	private monster monsterStats;
	private int qualityMonster;

	private GameObject boundary1;
	private GameObject boundary2;

	private bool isQual;

	/// <summary>
	/// Clears cached references and every slot of the prefab arrays when this spawner is destroyed.
	/// </summary>
	void OnDestroy()
	{
		myCalc = null;
		Hero = null;
		player = null;
		autoTargeting = null;
	
		for(int i=0; i<family1.Length; i++)
		{
			if(family1[i])
			{
			family1[i] = null;
			}
		}

		for(int i=0; i<family2.Length; i++)
		{
			if(family2[i])
			{
			family2[i] = null;
			}
		}

		for(int i=0; i<family3.Length; i++)
		{
			if(family3[i])
			{
			family3[i] = null;
			}
		}

		for(int i=0; i<family4.Length; i++)
		{
			if(family4[i])
			{
			family4[i] = null;
			}
		}

		for(int i=0; i<family5.Length; i++)
		{
			if(family5[i])
			{
			family5[i] = null;
			}
		}

		for(int i=0; i<elite1.Length; i++)
		{
			if(elite1[i])
			{
			elite1[i] = null;
			}
		}

		for(int i=0; i<elite2.Length; i++)
		{
			if(elite2[i])
			{
			elite2[i] = null;
			}
		}

		for(int i=0; i<elite3.Length; i++)
		{
			if(elite3[i])
			{
			elite3[i] = null;
			}
		}

		for(int i=0; i<elite4.Length; i++)
		{
			if(elite4[i])
			{
			elite4[i] = null;
			}
		}

		Monster = null;
		monsterStats = null;


		boundary1 = null;
		boundary2 = null;
	}

	void Start()
	{
		Hero = GameObject.Find("Hero").GetComponent<characterControl>();
		myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
		autoTargeting = GameObject.Find("TargetArea").GetComponent<targetArea>();
		player = GameObject.Find("Hero").transform;
		thisTransform = transform;

        // Any positive SOUNDMODE value turns on the flag that is copied into every spawned
        // monster.
        if (PlayerPrefs.GetInt("SOUNDMODE") > 0)
        {
            isQual = true;
        }
		//init boundary
		foreach(Transform child in thisTransform)
		{
			if(child.gameObject.name == "spawn_boundary_1")
			{
				boundary1 = child.gameObject;
			}
			else if(child.gameObject.name == "spawn_boundary_2") 
			{
				boundary2 = child.gameObject;
			}
		}




		// Takes the smaller coordinate as start and the difference as extent, so marker order does
		// not matter; e.g. x of 10 and -4 gives startX -4 and distanceX 14.
		if(boundary1.transform.localPosition.x > boundary2.transform.localPosition.x)
		{
			distanceX = boundary1.transform.localPosition.x - boundary2.transform.localPosition.x;
			startX = boundary2.transform.localPosition.x;
		}
		else
		{
			distanceX = boundary2.transform.localPosition.x - boundary1.transform.localPosition.x;
			startX = boundary1.transform.localPosition.x;
		}

		if(boundary1.transform.localPosition.z > boundary2.transform.localPosition.z)
		{
			distanceZ = boundary1.transform.localPosition.z - boundary2.transform.localPosition.z;
			startZ = boundary2.transform.localPosition.z;
		}
		else
		{
			distanceZ = boundary2.transform.localPosition.z - boundary1.transform.localPosition.z;
			startZ = boundary1.transform.localPosition.z;
		}



	}

	public void spawnMonsters(int levelToSpawn, int wave)
	{
		// Rolls an integer from 0 up to 95 plus the player level. Each wave lowers every threshold
		// by one, so more rolls fall through to later families and elites. E.g. at wave 0 a roll
		// of 96 picks elite1 and 99 or more picks elite4.
		alea = Mathf.Floor(Random.value * (95+myCalc.PlayerLevel));
		if(alea < 20-wave) {arrayToSpawn = family1;}
		else if(alea < 39-wave) {arrayToSpawn = family2;}
		else if(alea < 58-wave) {arrayToSpawn = family3;}
		else if(alea < 77-wave) {arrayToSpawn = family4;}
		else if(alea < 96-wave) {arrayToSpawn = family5;}
		else if(alea < 97-wave) {arrayToSpawn = elite1;}
		else if(alea < 98-wave) {arrayToSpawn = elite2;}
		else if(alea < 99-wave) {arrayToSpawn = elite3;}
		else {arrayToSpawn = elite4;}
        
		monsterLevel= levelToSpawn;
		spawnedElite = false;
		for(int i=0; i<toSpawn; i++)
		{
			int toUse = (int)Mathf.Floor(Random.value * arrayToSpawn.Length);

			Monster = Instantiate(arrayToSpawn[toUse]) as GameObject;		
			Monster.transform.parent = transform;
			// Float Random.Range includes both ends, so monsters land anywhere in the rectangle at
			// local height 0.
			Monster.transform.localPosition = new Vector3(Random.Range(0, distanceX)+startX, 0, Random.Range(0, distanceZ)+startZ);
			Monster.name = "monster";
			monsterStats = Monster.GetComponent<monster>();
			qualityMonster = 0;
			int levToUse = monsterLevel;
			// Only the first elite-flagged monster of a batch stays elite, with quality 1 and one
			// extra level.
			if(spawnedElite == false && monsterStats.isElite == true)
			{
				qualityMonster = 1;
				spawnedElite = true;
				monsterStats.isElite = true;
				levToUse ++;
			}

			else if(spawnedElite == true && monsterStats.isElite == true)
			{
				// Later elite-flagged spawns in the same batch become normal and lose their
				// groundGlow child.
				monsterStats.isElite = false;
					foreach(Transform child in Monster.transform)
					{		
						if(child.gameObject.name == "groundGlow")
						{
								Destroy(child.gameObject);
								break;
						}
				}

			}
			monsterStats.isQual = isQual;
			monsterStats.Level = levToUse;
			monsterStats.player = player;
			monsterStats.myCalc = myCalc;
			monsterStats.Hero = Hero;
			monsterStats.agrooRange= 80;
			monsterStats.autoTargeting = autoTargeting;
			monsterStats.HP = myCalc.getMonsterHP(levToUse, qualityMonster);
			
			// Below player level 4, HP is divided by 6 minus the level and rounded up; e.g. 100 HP
			// at level 1 becomes 20.
			if(myCalc.PlayerLevel < 4)
			{
			    monsterStats.HP = (int)(Mathf.Ceil((monsterStats.HP) / (6f-myCalc.PlayerLevel)));
			}
			
			monsterStats.XP = myCalc.getMonsterXP(levToUse, qualityMonster);
			// Damage is scaled to 80% and rounded up; e.g. 7 becomes 6.
			monsterStats.damageLow = (int)(Mathf.Ceil(myCalc.getMonsterMinDamage(levToUse, qualityMonster)*0.8f));
			monsterStats.damageHi = (int)(Mathf.Ceil(myCalc.getMonsterMaxDamage(levToUse, qualityMonster)*0.8f));


		}

		arrayToSpawn = null;
			
	}
	
}
