/*
 * Spawns one potion pickup at this object's position when the scene starts, picking health or mana
 * at random. It gives the pickup the calculator and hero references before calling Init.
 */
using UnityEngine;
public class potiongenerator : MonoBehaviour {
	private calculatrice myCalc;
	private characterControl Hero;
	public void Start() {
		myCalc = GameObject.Find ("Calculatrice").GetComponent <calculatrice>();
		Hero = GameObject.Find ("Hero").GetComponent <characterControl>();
		Loot();
	}
	void OnDestroy(){
		Hero=null;
		myCalc=null;
	}
	public void Loot() {
		// Integer Range excludes 101, so dice runs 0-100: 50 of 101 values give health and the
		// rest give mana.
		int dice=Random.Range(0,101);
		// Drops already under this object are destroyed before the new one is made.
		foreach(Transform child in transform) { Destroy(child.gameObject); }
		if(dice<50){
			GameObject potionInstance = Instantiate(Resources.Load("Loots/lootPotionHP")as GameObject) as GameObject;
			potionInstance.name="lootPotionHP";
			potionInstance.transform.position=transform.position;
			lootDrop potion = potionInstance.GetComponent<lootDrop>();
			potion.myCalc=myCalc;
			potion.Hero=Hero;
			potion.transform.parent=transform;
			potion.Init();
		}else{
			GameObject potionInstance = Instantiate(Resources.Load("Loots/lootPotionMana")as GameObject) as GameObject;
			potionInstance.name="lootPotionMana";
			potionInstance.transform.position=transform.position;
			lootDrop potion = potionInstance.GetComponent<lootDrop>();
			potion.myCalc=myCalc;
			potion.Hero=Hero;
			potion.transform.parent=transform;
			potion.Init();
		}
	}
}
