/*
 * A dropped pickup that bobs and spins for a few frames, then plays a sound picked by its object
 * name. Init must run after the force fields and myCalc are set. For normal loot it sets the
 * drop's lifetime and keeps only the highlight matching its quality. Loot then routes by
 * choiceFamily: gems, gold, potions capped per type, or an item generated into a free inventory
 * slot. The looted flag makes each drop pay out once, and drops that fail stay in the world so the
 * player can try again.
 */
using UnityEngine;

public class lootDrop : MonoBehaviour {
public calculatrice myCalc;
public characterControl Hero;
private int levelMin;
private int levelMax;
public bool looted;
public GameObject[] highlight;
public int superiorChances = 101;
public int exceptionnelChances = 101;
/// <summary>
/// Loot only handles 5, 4 and 2 by name. Any other value falls through to the item branch, and Init
/// only sets a lifetime for 1.
/// </summary>
public int choiceFamily=1;//1 = normal loot / 2 = potion / 5 = take gems / 4 = take gold
public int forceFamily=-1;
/// <summary>
/// When choiceFamily is 4, this is also the amount of gold given. For items, a negative value makes
/// Loot derive the level from the player level.
/// </summary>
public int forceLevel=-1;
public int forceType=-1;
public int forceQuality=-1;

private Vector3 thisPos;
private Transform thisTransform;
private string myName;
/// <summary>
/// A frame counter that drives the short animation in Update and stops at 22.
/// </summary>
private int state;
private float pas;
private float myAngle;

void OnDestroy () {
thisTransform = null;		
for(int i=0; i<highlight.Length; i++)
if(highlight[i])
highlight[i]=null;
Hero=null;
myCalc=null;
}

void Start () {
thisTransform = transform;
// Integer ranges give a step of 0.02 to 0.06 units per frame and a spin of 20 to 29 degrees per
// frame.
pas = Random.Range(2,7)/100f;
myAngle = Random.Range(20,30);
myName = gameObject.name;
}

void Update () {
// The drop rises during states 0 to 10 (11 frames) and sinks during states 11 to 20 (10 frames),
// so it ends one step higher. For example, with pas 0.03 it goes up 0.33 and down 0.30. State 21
// plays the sound once, and from 22 on nothing happens.
if(state<11)
{
thisTransform.localPosition= new Vector3(thisTransform.localPosition.x, thisTransform.localPosition.y+pas, thisTransform.localPosition.z);
thisTransform.localEulerAngles= new Vector3(thisTransform.localEulerAngles.x, thisTransform.localEulerAngles.y+myAngle, thisTransform.localEulerAngles.z);
state++;
}
else if(state<21)
{
thisTransform.localPosition= new Vector3(thisTransform.localPosition.x, thisTransform.localPosition.y-pas, thisTransform.localPosition.z);
thisTransform.localEulerAngles= new Vector3(thisTransform.localEulerAngles.x, thisTransform.localEulerAngles.y+myAngle, thisTransform.localEulerAngles.z);
state++;
}
else if(state==21)
{
state++;
// A loot bag only makes a sound when it has a positive forced quality.
if(myName=="lootBag" && forceQuality>0)
Hero.PlaySound(55);
else if(myName=="lootGold")
Hero.PlaySound(44);
else if(myName=="lootScroll")
Hero.PlaySound(56);
}
}

public void Init () {
// Quality is dropped to 0 when the forced level is more than 5 below the player. For example,
// forceLevel 2 and PlayerLevel 8 gives 7 < 8, so the quality becomes 0.
if(forceLevel+5<myCalc.PlayerLevel && forceQuality >0)
forceQuality =0;
// Quality 2 is lowered to 1 while the SOUNDMODE preference is 0.
if(forceQuality==2 && PlayerPrefs.GetInt("SOUNDMODE")==0)
forceQuality =1;

// highlight needs at least three entries, with index 0, 1 and 2 matching quality 0, 1 and 2.
// Better quality keeps the drop longer (45, 90, 180 s). Any quality above 2 gets 90 s and
// highlight 0.
if(choiceFamily==1)
{
if(forceQuality<1)
{
Destroy(gameObject,45f);
Destroy(highlight[1]);
Destroy(highlight[2]);
}
else if(forceQuality==1)
{
Destroy(gameObject,90f);
Destroy(highlight[0]);
Destroy(highlight[2]);
}
else if(forceQuality==2)
{
Destroy(gameObject,180f);
Destroy(highlight[0]);
Destroy(highlight[1]);
}
else
{
Destroy(gameObject,90f);
Destroy(highlight[1]);
Destroy(highlight[2]);
}
}

}

public void Loot () {
// freeSlot is -1 when the inventory is full, as the last branch shows. It is read here even for
// gems and gold, which do not use it.
int freeSlot= myCalc.GetInventoryRoom();
if(!looted && choiceFamily==5){
looted=true;
Hero.PlaySound(44);
myCalc.PlayerGems+=1;
Hero.gainGem();
Destroy(gameObject);
}
else if(!looted && choiceFamily==4){
looted=true;
myCalc.PlayerGold+=forceLevel;
myCalc.totalGold+=forceLevel;
// maxGold keeps the highest gold balance reached.
if(myCalc.PlayerGold>myCalc.maxGold)
	myCalc.maxGold=myCalc.PlayerGold;
Hero.PlaySound(44);
Hero.gainGold(forceLevel);
Destroy(gameObject);
}
else if(!looted && choiceFamily==2){
// Only forceFamily 20 (HP) and 21 (MP) are handled, each capped at 20. When a potion is refused,
// looted stays false and the drop stays, so it can be picked up later.
if(forceFamily==20)
	{
	if(myCalc.PotionHP<20)
		{
		myCalc.PotionHP++;
    	looted=true;
    	myCalc.refreshPanels();
		Hero.PlaySound(25);
     	Destroy(gameObject);
     	Hero.showLoot(Localization.instance.Get("ITEM_POTIONHP"));
   		}
   	else
   		{
   		Hero.PlaySound(Random.Range(6,11));
 		Hero.tooManyPotions();	
   		}
}
	else if(forceFamily==21)
		{
		if(myCalc.PotionMP<20)
			{
		myCalc.PotionMP++;
    	looted=true;
    	myCalc.refreshPanels();
		Hero.PlaySound(25);
     	Destroy(gameObject);
     	Hero.showLoot(Localization.instance.Get("ITEM_POTIONMP"));
   			}
   	else
   		{
   			Hero.PlaySound(Random.Range(6,11));
 		Hero.tooManyPotions();	
   		}
}
}
else if(!looted && freeSlot>-1){
looted=true;

// A derived level is half the player level, rounded down and capped at 7. For example, level 9
// gives 4.5, which becomes 4. Level 16 gives 8, which is capped to 7.
if(forceLevel<0)
	{
	float myCalculPartie = myCalc.PlayerLevel;
	myCalculPartie/=2;
	if(myCalculPartie>7)
		forceLevel=7;
	else
		forceLevel = (int)Mathf.Floor(myCalculPartie);
	}
	
	
    GameObject item = myCalc.generateItem(levelMin, levelMax, superiorChances, exceptionnelChances, choiceFamily, forceFamily, forceLevel, forceType, forceQuality);
    // The slot is assigned before Init so the item sets itself up for that position.
    item.GetComponent<itemStuff>().invPosition=freeSlot;
    item.GetComponent<itemStuff>().Init();
    Hero.PlaySound(54);
    
    int quality = item.GetComponent<itemStuff>().quality;
	string itemName = item.GetComponent<itemStuff>().stuffName;
	// Line breaks in the name become spaces so the loot banner stays on one line.
	itemName = itemName.Replace("\n"," ");
	
    // The colour tag follows quality: white, blue, then gold. A quality outside 0 to 2 shows no
    // banner, but the drop is still destroyed.
    switch(quality)
    {
    case 0:
    Hero.showLoot("[FFFFFF]"+itemName);
    break;
    case 1:
    Hero.showLoot("[4169E1]"+itemName);
    break;
    case 2:
    Hero.showLoot("[FFD700]"+itemName);
    break;
    }
    Destroy(gameObject);
}
else if(!looted && freeSlot==-1)
	Hero.InventoryFull();
}
}
