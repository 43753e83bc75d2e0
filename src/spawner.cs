/*
 * Spawns a pack of monsters inside a rectangle when the hero comes near. Start finds the shared
 * hero, calculator and targeting objects, measures the rectangle from two named child markers, and
 * sizes the pack from its perimeter and the game mode. CheckDistance polls every second and calls
 * spawnMonsters once. spawnMonsters picks one prefab pool with a roll weighted by player and area
 * level, sets a shared base level, then creates and configures each monster so that only the first
 * elite keeps elite status. Afterwards it drops the prefab pools and forces asset unloading and
 * garbage collection.
 */
using UnityEngine;

public class spawner : MonoBehaviour {
	private calculatrice myCalc;
	private characterControl Hero;
	private Transform player, thisTransform;
	private targetArea autoTargeting;
	/// <summary>
	/// Prefab pools; each pack draws every member from a single pool chosen by the roll in
	/// spawnMonsters.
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
	private bool spawned;
	private float distance,distanceX,distanceZ,startX,startZ,perimetre,alea;
	private int toSpawn;
	private GameObject Monster;
	private monster monsterStats;
	private int monsterLevel=1;
	/// <summary>
	/// Limits a pack to one elite; the first elite instance created sets it.
	/// </summary>
	private bool spawnedElite=false;
	private int qualityMonster=0;
	private GameObject boundary1,boundary2;
	private bool isQual=false;

	void OnDestroy (){
		myCalc=null;
		Hero=null;
		player=null;
		thisTransform=null;
		autoTargeting=null;
		
		// These loops clear each pool entry; after spawnMonsters the pools hold a single null, so
		// they change nothing.
		for(int i=0;i<family1.Length;i++){
			if(family1[i])family1[i]=null;
		}
		for(int i=0;i<family2.Length;i++){
			if(family2[i])family2[i]=null;
		}
		for(int i=0;i<family3.Length;i++){
			if(family3[i])family3[i]=null;
		}
		for(int i=0;i<family4.Length;i++){
			if(family4[i])family4[i]=null;
		}
		for(int i=0;i<family5.Length;i++){
			if(family5[i])family5[i]=null;
		}
		for(int i=0;i<elite1.Length;i++){
			if(elite1[i])elite1[i]=null;
		}
		for(int i=0;i<elite2.Length;i++){
			if(elite2[i])elite2[i]=null;
		}
		for(int i=0;i<elite3.Length;i++){
			if(elite3[i])elite3[i]=null;
		}
		for(int i=0;i<elite4.Length;i++){
			if(elite4[i])elite4[i]=null;
		}
		Monster=null;
		monsterStats=null;
		boundary1=null;
		boundary2=null;
	}
	void Start () {
		Hero = GameObject.Find ("Hero").GetComponent <characterControl>();
		myCalc=GameObject.Find ("Calculatrice").GetComponent <calculatrice>();
		autoTargeting=GameObject.Find ("TargetArea").GetComponent <targetArea>();
		player = GameObject.Find ("Hero").transform;
		thisTransform=transform;
		// Any positive sound mode value turns on the isQual flag that is passed to every monster.
		if(PlayerPrefs.GetInt("SOUNDMODE")>0)isQual=true;
		foreach(Transform child in transform) {
			if(child.gameObject.name=="spawn_boundary_1"){
				boundary1=child.gameObject;
			}else if(child.gameObject.name=="spawn_boundary_2"){
				boundary2=child.gameObject;
			}
		}
		// Start and span come from the smaller and larger marker coordinate, so the markers may be
		// placed in either order. Both marker children must exist or these reads throw.
		if(boundary1.transform.localPosition.x>boundary2.transform.localPosition.x){
			distanceX=boundary1.transform.localPosition.x-boundary2.transform.localPosition.x;
			startX=boundary2.transform.localPosition.x;
		}else{
			distanceX=boundary2.transform.localPosition.x-boundary1.transform.localPosition.x;
			startX=boundary1.transform.localPosition.x;
		}
		if(boundary1.transform.localPosition.z>boundary2.transform.localPosition.z){
			distanceZ=boundary1.transform.localPosition.z-boundary2.transform.localPosition.z;
			startZ=boundary2.transform.localPosition.z;
		}else{
			distanceZ=boundary2.transform.localPosition.z-boundary1.transform.localPosition.z;
			startZ=boundary1.transform.localPosition.z;
		}
		// Example: spans of 40 by 20 give a perimeter of 120, scaled to 120/40*3 = 9; the roll
		// between 8.1 and 10 then rounds up to 9 or 10.
		perimetre=distanceX*2+distanceZ*2;
		perimetre=perimetre/40f*3;
		toSpawn=(int)Mathf.Ceil(Random.Range(perimetre-perimetre/10f,perimetre+1));
		// Mode 0 multiplies the count by 0.85 (9 becomes 8) and mode 1 by 1.105 (9 becomes 10).
		toSpawn=(int)Mathf.Ceil(toSpawn*(myCalc.PlayerMode*0.3f+1)*0.85f);
		InvokeRepeating("CheckDistance",1f,1f);
	}
	void CheckDistance () {
		if(spawned){
			// CancelInvoke with no argument stops every Invoke on this component, which ends the
			// polling after the spawn.
			CancelInvoke();
			return;
		}
		distance=(thisTransform.position-player.position).sqrMagnitude;
		// Because this is a squared distance, the trigger radius is about 360 units.
		if(distance<130000){
			spawned=true;
			spawnMonsters();
		}
	}
	void spawnMonsters(){
		// The roll runs from 0 to about 95 plus the player level, so higher player levels send
		// more rolls into the last elite bucket.
		alea=Mathf.Floor(Random.value*(95+myCalc.PlayerLevel));

		// Players below level 3 only meet family1 or family4, about half each, and get a pack 25%
		// smaller.
		if(myCalc.PlayerLevel<3){
			if(alea<50){
				arrayToSpawn=family1;
			}else{
				arrayToSpawn=family4;
			}
			toSpawn=(int)Mathf.Floor(toSpawn*0.75f);
		}else if(myCalc.CurrentLevel<5){
			if(alea<20){
				arrayToSpawn=family1;
			}else if(alea<39){
				arrayToSpawn=family2;
			}else if(alea<58){
				arrayToSpawn=family3;
			}else if(alea<77){
				arrayToSpawn=family4;
			}else if(alea<96){
				arrayToSpawn=family5;
			}else if(alea<97){
				arrayToSpawn=elite1;
			}else if(alea<98){
				arrayToSpawn=elite2;
			}else if(alea<99){
				arrayToSpawn=elite3;
			}else{
				arrayToSpawn=elite4;
			}
		}else if(myCalc.CurrentLevel<9){
			if(alea<25){
				arrayToSpawn=family1;
			}else if(alea<49){
				arrayToSpawn=family2;
			}else if(alea<73){
				arrayToSpawn=family3;
			}else if(alea<96){
				arrayToSpawn=family4;
			}else if(alea<97){
				arrayToSpawn=elite1;
			}else if(alea<98){
				arrayToSpawn=elite2;
			}else if(alea<99){
				arrayToSpawn=elite3;
			}else{
				arrayToSpawn=elite4;
			}
		}else{	
			if(alea<17){
				arrayToSpawn=family1;
			}else if(alea<38){
				arrayToSpawn=family2;
			}else if(alea<59){
				arrayToSpawn=family3;
			}else if(alea<80){
				arrayToSpawn=family4;
			}else if(alea<96){
				arrayToSpawn=family5;
			}else if(alea<97){
				arrayToSpawn=elite1;
			}else if(alea<98){
				arrayToSpawn=elite2;
			}else if(alea<99){
				arrayToSpawn=elite3;
			}else{
				arrayToSpawn=elite4;
			}
		}

		// The base level is 1.45 times the area level rounded up, then lowered by up to a
		// twentieth. Integer Random.Range excludes its upper bound, so area 20 gives 29 and then
		// Range(28,29) returns 28.
		monsterLevel=(int)Mathf.Ceil(myCalc.CurrentLevel*1.45f);
		monsterLevel=(int)Mathf.Ceil(Random.Range(monsterLevel-monsterLevel/20,monsterLevel));
		if(monsterLevel<1)monsterLevel=1;
		// Mode 1 adds 16 levels. Mode 2 adds 30 and, if the result is still below the player, sets
		// it to the player level plus 2.
		if(myCalc.PlayerMode==1){
			monsterLevel=monsterLevel+16;
		}
		if(myCalc.PlayerMode==2){
			monsterLevel=monsterLevel+30;
			if(monsterLevel<myCalc.PlayerLevel)monsterLevel=myCalc.PlayerLevel+2;
		}

		int monsterLevelBis;

		for(int i=0; i<toSpawn;i++){
			int randomMonster=(int)Mathf.Floor(Random.value*arrayToSpawn.Length);
			Monster = Instantiate (arrayToSpawn[randomMonster]) as GameObject;
			Monster.transform.parent = transform;
			Monster.transform.localPosition = new Vector3 (Random.Range(0,distanceX)+startX,0,Random.Range(0,distanceZ)+startZ);
			Monster.name="monster";
			monsterStats = Monster.GetComponent <monster>();
			qualityMonster=0;
			monsterLevelBis=monsterLevel;
			
			// The first elite instance stays elite at quality 1 with one extra level; later elites
			// are demoted and lose their groundGlow child.
			if(!spawnedElite && monsterStats.isElite){
				qualityMonster=1;
				spawnedElite=true;
				monsterStats.isElite=true;
				monsterLevelBis=monsterLevelBis+1;
			}else if(spawnedElite && monsterStats.isElite){
				monsterStats.isElite=false;
				foreach(Transform child in Monster.transform) {
					if(child.gameObject.name=="groundGlow"){Destroy(child.gameObject);;break;}
				}
			}
			monsterStats.isQual=isQual;
			monsterStats.Level=monsterLevelBis;
			monsterStats.player=player;
			monsterStats.myCalc=myCalc;
			monsterStats.Hero=Hero;
			monsterStats.autoTargeting=autoTargeting;
			// Below player level 4, HP is divided by 6 minus the player level, so 100 HP becomes
			// 20 at level 1 and 34 at level 3.
			monsterStats.HP=myCalc.getMonsterHP(monsterLevelBis,qualityMonster);
			if(myCalc.PlayerLevel<4){
				monsterStats.HP=(int)Mathf.Ceil(monsterStats.HP/(6f-myCalc.PlayerLevel));
			}
			monsterStats.XP=myCalc.getMonsterXP(monsterLevelBis,qualityMonster);
			// Damage bounds are scaled to 80% and rounded up.
			monsterStats.damageLow=(int)Mathf.Ceil(myCalc.getMonsterMinDamage(monsterLevelBis,qualityMonster)*0.8f);
			monsterStats.damageHi=(int)Mathf.Ceil(myCalc.getMonsterMaxDamage(monsterLevelBis,qualityMonster)*0.8f);
		}
		// Replacing the pools with one-null arrays means this component no longer holds the
		// prefabs when UnloadUnusedAssets runs.
		family1=new GameObject[1];
		family1[0]=null;
		family2=new GameObject[1];
		family2[0]=null;
		family3=new GameObject[1];
		family3[0]=null;
		family4=new GameObject[1];
		family4[0]=null;
		family5=new GameObject[1];
		family5[0]=null;
		elite1=new GameObject[1];
		elite1[0]=null;
		elite2=new GameObject[1];
		elite2[0]=null;
		elite3=new GameObject[1];
		elite3[0]=null;
		elite4=new GameObject[1];
		elite4[0]=null;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
