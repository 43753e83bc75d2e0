/*
 * A pooled projectile. Each spawn resets its state and schedules a despawn 6 s later, and
 * FixedUpdate pushes it forward once 0.1 s has passed. When source is 0 it damages and debuffs
 * monsters; otherwise it damages the Hero. The effect is chosen by the spell number, and most
 * spells despawn on hit. Some spells release a ring of sideEffect missiles from the same pool,
 * handing on myCalc, Hero and a level. Spell 47 spawns extra balls on a timer. Walls, corners and
 * cubes return it to the pool.
 */
using UnityEngine;
using PathologicalGames;

public class missileForward : MonoBehaviour {
public bool Spawnable=true;
public int level;
/// <summary>
/// 0 means the missile is aimed at monsters; any other value means it is aimed at the Hero.
/// getLevel sets this.
/// </summary>
public int source;
public float speed=10;
public float timerLaunch=0;
public characterControl Hero;
public calculatrice myCalc;
public int spell;
public monster targetHit;
public GameObject sideEffect;
/// <summary>
/// Counts the extra balls spawned by spell 47, up to 4.
/// </summary>
public int replicated=0;

public ParticleSystem[] allParticles;
public GameObject[] addonsToActivate;
public Rigidbody myBody;

public string poolName;
private string colName;
private bool exploded;
private bool running;
private bool moving;
private float timerMove;

void Start () {
// When not spawned through a pool, the object starts itself. Both this 3 s despawn and the 6 s one
// from SpawnMe are then pending. The 3 s call fires first, and its CancelInvoke drops the other.
if(!Spawnable)
	{
	SpawnMe();
	Invoke("DeSpawnMe",3f);
	}
}

public void DeSpawnMe() {
	// Cancelling pending invokes stops an earlier timed despawn from hitting the object again
	// after the pool reuses it.
	CancelInvoke();
	myBody.velocity=Vector3.zero;
	running=false;
	moving=false;
	foreach(ParticleSystem p in allParticles)
		{
		p.Stop();
		}
	foreach(GameObject m in addonsToActivate)
		{
		m.SetActive(false);
		}
	PoolManager.Pools[poolName].Despawn(transform);
}

/// <summary>
/// Each field is reset because pooled instances are reused. When isMoving is false, no force is
/// applied, but the spell 47 replication still runs.
/// </summary>
public void SpawnMe(bool isMoving=true) {
	myBody.velocity=Vector3.zero;
	timerMove=0;
	exploded=false;
	replicated=0;
	timerLaunch=0;
	moving=isMoving;
	running=true;
	Invoke("DeSpawnMe",6f);
	foreach(GameObject m in addonsToActivate)
		{
		m.SetActive(true);
		}
	foreach(ParticleSystem p in allParticles)
		{
		p.Play();
		}
}

/// <summary>
/// The pool calls this on spawn, so a reused missile starts fresh with movement on.
/// </summary>
private void OnSpawned() {
SpawnMe();	
}

void FixedUpdate () {
// The 0.1 s grace period delays both movement and replication after each spawn.
if(running && timerMove>0.1f)
	{
	if(moving)
		myBody.AddForce(transform.forward* (speed*1.25f));
	
	// Spell 47 adds a ball after more than 1 s, up to four times. Each ball gets a random yaw from
	// 0 to 360.
	if(spell==47 && replicated<4)
			{
			timerLaunch+=Time.deltaTime;
			if(timerLaunch>1f)
			 	{
			 	replicated++;
			 	timerLaunch=0;
			 	Transform temp = PoolManager.Pools[poolName].Spawn("7_nature_ball");
				temp.position = transform.position;
				temp.localEulerAngles=new Vector3(transform.localEulerAngles.x, Random.Range(0,361), transform.localEulerAngles.z);
				
		missileForward tempClass = temp.GetComponent("missileForward") as missileForward;
		// This is set after Spawn has already run the child's SpawnMe reset. The child would need
		// over 201 s to replicate, far past its 6 s despawn.
		tempClass.timerLaunch=-200f;
		tempClass.myCalc = myCalc;
		tempClass.Hero = Hero;
		tempClass.level = level;
			 	}
			}
	}
timerMove+=Time.deltaTime;
}

/// <summary>
/// Expects at least two values: level first, then source.
/// </summary>
public void getLevel (int[] args) {
level = args[0];
source = args[1];
}

void OnTriggerEnter(Collider col) {
// Despawning here does not return, but the name cannot then match Hero or monster.
colName = col.gameObject.name;
if(colName=="wall")
DeSpawnMe();
if(colName=="corner")
DeSpawnMe();
if(colName=="Cube")
DeSpawnMe();

if(colName=="Hero" && source!=0)
	{
	// Spells 41 and 21 do not explode on the Hero.
	if(spell!=41 && spell!=21)	
		explode(col.transform);
		
	
	if(spell==21){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort21_damages(level,1),myCalc.sort21_damages(level,2), true));
	}
	else if(spell==22){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort22_damages(level,1),myCalc.sort22_damages(level,2), true));
	DeSpawnMe();
	}
	
	
	else if(spell==23){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort23_damages(level,1),myCalc.sort23_damages(level,2), true));
	// Debuff length is level/2 rounded up. For example, level 5 gives 3.
	Hero.timedDebuf(3,(int)Mathf.Ceil(level/2f), 0);
	}
	else if(spell==24){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort24_damages(level,1),myCalc.sort24_damages(level,2), true));
	Hero.timedDebuf(1,level*2,(int)Mathf.Floor(myCalc.sort24_damages(level,1)/10f));
	DeSpawnMe();
	
	}
	
	else if(spell==25){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort25_damages(level,1),myCalc.sort25_damages(level,2), true));
	
		Transform temp;
		missileForward tempClass;
// Nine side missiles at 0, 40, ..., 320 degrees. Their level uses integer division: level 7 gives
// 7/3 = 2, plus 1, so 3.
for(int o= 0; o < 360; o += 40)
	{
		temp = PoolManager.Pools[poolName].Spawn(sideEffect.name);
		temp.position = transform.position;
		temp.eulerAngles = new Vector3(0, o, 0);
		tempClass = temp.GetComponent("missileForward") as missileForward;
		tempClass.myCalc = myCalc;
		tempClass.Hero = Hero;
		tempClass.level = (int)Mathf.Floor(level/3)+1;
	}

	DeSpawnMe();
	}
	else if(spell==26){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort26_damages(level,1),myCalc.sort26_damages(level,2), true));
	DeSpawnMe();
	}
	else if(spell==27){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort27_damages(level,1),myCalc.sort27_damages(level,2), true));
	Hero.timedDebuf(3,(int)Mathf.Ceil(level/1.5f), 0);
	}
	
	else if(spell==41){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort41_damages(level,1),myCalc.sort41_damages(level,2), true));	
	Hero.timedDebuf(2,level*2,(int)Mathf.Floor(myCalc.sort41_damages(level,1)/5f));
	DeSpawnMe();
	}
	else if(spell==42){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort42_damages(level,1),myCalc.sort42_damages(level,2), true));
	}
	else if(spell==43){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort43_damages(level,1),myCalc.sort43_damages(level,2), true));
	
		Transform temp;
		missileForward tempClass;
for(int o= 0; o < 360; o += 20)
	{
		temp = PoolManager.Pools[poolName].Spawn(sideEffect.name);
		temp.position = transform.position;
		temp.eulerAngles = new Vector3(0, o, 0);
		tempClass = temp.GetComponent("missileForward") as missileForward;
		tempClass.myCalc = myCalc;
		tempClass.Hero = Hero;
		tempClass.level = level;
	}

	DeSpawnMe();
	}
	else if(spell==44){
	// Spell 44 also sets the stun flag on myCalc before dealing damage.
	myCalc.isStun=true;
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort44_damages(level,1),myCalc.sort44_damages(level,2), true));
	DeSpawnMe();
	}
	else if(spell==45){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort45_damages(level,1),myCalc.sort45_damages(level,2), true));
	Hero.timedDebuf(3,(int)Mathf.Ceil(level/2f), 0);
	DeSpawnMe();
	}
	else if(spell==46){
	Hero.timedDebuf(3,(int)Mathf.Ceil(level*2f), 0);
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort46_damages(level,1),myCalc.sort46_damages(level,2), true));
	DeSpawnMe();
	}
	else if(spell==47){
	Hero.magicDamages(myCalc.getPlayerDamage(myCalc.sort47_damages(level,1),myCalc.sort47_damages(level,2), true));
	}
}
else if(colName=="monster" && source==0)
	{
	// A collider named monster without that component is ignored.
	targetHit = col.gameObject.GetComponent("monster") as monster;
	if(targetHit==null)
		return;
	explode(col.transform);
	if(spell==21)
		{
	targetHit.takeDamages(myCalc.sort21_damages(level,0));	
	}
	else if(spell==22)
		{
		targetHit.takeDamages(myCalc.sort22_damages(level,0));	
	DeSpawnMe();
	}
	

	else if(spell==23)
		{
	targetHit.takeDamages(myCalc.sort23_damages(level,0));	
	targetHit.istun=true;
	// Stun length is level/2 rounded up. For example, level 3 gives 2.
	targetHit.stuntime=Mathf.Ceil(level/2f);
	}
	else if(spell==24)
		{
	targetHit.takeDamages(myCalc.sort24_damages(level,0));	
	targetHit.isburning=true;
	// Against monsters, spell 24 burns for level*10, with the amount taken from index 2 divided by
	// 5. The Hero debuff used index 1 divided by 10.
	targetHit.burntime=level*10;
	targetHit.burnamount = (int)Mathf.Floor(myCalc.sort24_damages(level,2)/5f);
	DeSpawnMe();
	}
	
	else if(spell==25)
		{
	targetHit.takeDamages(myCalc.sort25_damages(level,0));	

	Transform temp;
		missileForward tempClass;
// On monsters, spell 25 fires 18 side missiles every 20 degrees at full level.
for(int o= 0; o < 360; o += 20)
	{
		temp = PoolManager.Pools[poolName].Spawn(sideEffect.name);
		temp.position = transform.position;
		temp.eulerAngles = new Vector3(0, o, 0);
		tempClass = temp.GetComponent("missileForward") as missileForward;
		tempClass.myCalc = myCalc;
		tempClass.Hero = Hero;
		tempClass.level = level;
	}

	DeSpawnMe();
	}
	else if(spell==26)
		{
		targetHit.takeDamages(myCalc.sort26_damages(level,0));
	DeSpawnMe();
	}
	else if(spell==27)
		{
	targetHit.takeDamages(myCalc.sort27_damages(level,0));	
	targetHit.istun=true;
	targetHit.stuntime=Mathf.Ceil(level/1.5f);
	}
	else if(spell==41)
		{
	targetHit.takeDamages(myCalc.sort41_damages(level,0));	
	targetHit.isburning=true;
	// Spell 41 burns monsters for level*8, with the amount taken from index 1 divided by 5.
	targetHit.burntime=level*8;
	targetHit.burnamount = (int)Mathf.Floor(myCalc.sort41_damages(level,1)/5f);
	DeSpawnMe();
	}
	else if(spell==42)
		{
	targetHit.istun=true;
	targetHit.stuntime=Mathf.Ceil(level/2f);
	targetHit.takeDamages(myCalc.sort42_damages(level,0));	
	}
	else if(spell==43)
		{
	targetHit.takeDamages(myCalc.sort43_damages(level,0));	
Transform temp;
		missileForward tempClass;
for(int o= 0; o < 360; o += 20)
	{
		temp = PoolManager.Pools[poolName].Spawn(sideEffect.name);
		temp.position = transform.position;
		temp.eulerAngles = new Vector3(0, o, 0);
		tempClass = temp.GetComponent("missileForward") as missileForward;
		tempClass.myCalc = myCalc;
		tempClass.Hero = Hero;
		tempClass.level = level;
	}

	DeSpawnMe();
	}
	else if(spell==44)
		{
	targetHit.takeDamages(myCalc.sort44_damages(level,0));	
	DeSpawnMe();
	}
	else if(spell==45)
		{
	targetHit.takeDamages(myCalc.sort45_damages(level,0));	
	targetHit.istun=true;
	// For example, level 4 gives 4.8, which rounds up to a 5 s stun.
	targetHit.stuntime=Mathf.Ceil(level*1.2f);
	DeSpawnMe();
	}
	else if(spell==46)
		{
		targetHit.istun=true;
		targetHit.stuntime=Mathf.Ceil(level*2f);
	targetHit.takeDamages(myCalc.sort46_damages(level,0));
	DeSpawnMe();
	}
	else if(spell==47)
		{
	targetHit.takeDamages(myCalc.sort47_damages(level,0));	
	}
	// The reference is cleared so a pooled missile does not keep the last monster it hit.
	targetHit=null;
	}
}

/// <summary>
/// Skipped entirely when genericQuality is below 1. Otherwise it fires at most once per spawn,
/// because SpawnMe clears exploded. The fire effect is parented to the hit object, 0.6 units above
/// its origin.
/// </summary>
void  explode (Transform hitTransform) {
if(myCalc.genericQuality<1)
return;
if(!exploded)
	{
	exploded =true;

	Transform temp = PoolManager.Pools["commonEffect"].Spawn("ExplosionFire");
	temp.parent = hitTransform;
	temp.transform.localPosition = new Vector3(0f,0.6f,0f);
	}
}
}
