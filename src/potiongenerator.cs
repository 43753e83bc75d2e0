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
		// Int Range excludes the max, so dice is 0..100. Values 0..49 give the HP potion (50 of
		// 101 outcomes) and the rest give mana.
		int dice=Random.Range(0,101);
		// Earlier drops under this object are removed, so calling Loot again replaces the potion.
		foreach(Transform child in transform) { Destroy(child.gameObject); }
		if(dice<50){
			GameObject lootMWInstance = Instantiate(Resources.Load("Loots/lootPotionHP")as GameObject) as GameObject;
			lootMWInstance.name="lootPotionHP";
			lootMWInstance.transform.position=transform.position;
			lootDrop lootMW = lootMWInstance.GetComponent<lootDrop>();
			// References are assigned before Init runs.
			lootMW.myCalc=myCalc;
			lootMW.Hero=Hero;
			lootMW.transform.parent=transform;
			lootMW.Init();
		}else{
			GameObject lootMSInstance = Instantiate(Resources.Load("Loots/lootPotionMana")as GameObject) as GameObject;
			lootMSInstance.name="lootPotionMana";
			lootMSInstance.transform.position=transform.position;
			lootDrop lootMS = lootMSInstance.GetComponent<lootDrop>();
			lootMS.myCalc=myCalc;
			lootMS.Hero=Hero;
			lootMS.transform.parent=transform;
			lootMS.Init();
		}
	}
}
