/*
 * Spawns a single boss once the hero comes within 10 units, but only in the area level it was set
 * for and only while the matching save flag is unset. Start caches the shared objects, begins a
 * once-per-second distance check, and discards the spawner at once if the flag for level 4, 8, 12
 * or 13 is already set.
 */
using UnityEngine;

public class spawn_lefaric : MonoBehaviour {
	private calculatrice myCalc;
	private characterControl Hero;
	private Transform player, thisTransform;
	private targetArea autoTargeting;
	private bool spawned=false;
	private float distance;
	private GameObject Monster;
	private monster monsterStats;
	public GameObject Boss;
	public int levelToSpawn;
	void OnDestroy (){
		player=null;
		thisTransform=null;
		autoTargeting=null;
		Monster=null;
		Hero=null;
		myCalc=null;
		Boss=null;
		monsterStats=null;
	}
	void Start () {
		Hero = GameObject.Find ("Hero").GetComponent <characterControl>();
		myCalc=GameObject.Find ("Calculatrice").GetComponent <calculatrice>();
		autoTargeting=GameObject.Find ("TargetArea").GetComponent <targetArea>();
		player = GameObject.Find ("Hero").transform;
		thisTransform=transform;
		InvokeRepeating("CheckDistance",1f,1f);
		// Levels 4, 8, 12 and 13 map to save slots 37 to 40; a value of 1 there removes the
		// spawner.
		if(levelToSpawn==4 && PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_37")==1)Destroy(gameObject);
		if(levelToSpawn==8 && PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_38")==1)Destroy(gameObject);
		if(levelToSpawn==12 && PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_39")==1)Destroy(gameObject);
		if(levelToSpawn==13 && PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_40")==1)Destroy(gameObject);
	}
	void CheckDistance () {
		if(spawned)return;
		distance=(thisTransform.position-player.position).sqrMagnitude;
		// A squared distance under 100 means within 10 units.
		if(distance<100f){
			// Reaching the spawner in any other area level removes it without spawning.
			if(myCalc.CurrentLevel!=levelToSpawn){
				Destroy(gameObject);
				return;
			}
			if(myCalc.CurrentLevel==4 && PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_37")==1){Destroy(gameObject);return;}
			if(myCalc.CurrentLevel==8 && PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_38")==1){Destroy(gameObject);return;}
			if(myCalc.CurrentLevel==12 && PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_39")==1){Destroy(gameObject);return;}
			if(myCalc.CurrentLevel==13 && PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_40")==1){Destroy(gameObject);return;}
			// Setting this first makes later polls return at once, so only one boss appears.
			spawned=true;
			// Example: area 4 in mode 0 gives 7. The boss gets Level 3, but its HP, XP and damage
			// are computed at 7 with quality 2; HP is doubled and damage is cut to 75%, rounded
			// down.
			int monsterLevel=myCalc.CurrentLevel+3+(myCalc.PlayerMode*15);
			
			Monster = Instantiate (Boss) as GameObject;
			Monster.transform.parent = transform;
			Monster.transform.localPosition = new Vector3 (0,0,0);
			Monster.name="monster";
			monsterStats = Monster.GetComponent <monster>();
			
			monsterStats.Level=monsterLevel-4;
			monsterStats.player=player;
			monsterStats.myCalc=myCalc;
			monsterStats.Hero=Hero;
			monsterStats.autoTargeting=autoTargeting;
			
			monsterStats.HP=myCalc.getMonsterHP(monsterLevel,2)*2;
			monsterStats.XP=myCalc.getMonsterXP(monsterLevel,2);
			monsterStats.damageLow=(int)Mathf.Floor(myCalc.getMonsterMinDamage(monsterLevel,2)*0.75f);
			monsterStats.damageHi=(int)Mathf.Floor(myCalc.getMonsterMaxDamage(monsterLevel,2)*0.75f);
		}
	}
}
