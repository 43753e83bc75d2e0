using UnityEngine;

/// <summary>
/// A chest or book that drops one bag at the player's level, asked at quality 2 (lootDrop.Init
/// lowers it to 1 without SOUNDMODE). Renaming it stops the hero from looting it again.
/// </summary>
public class chestLoot : MonoBehaviour {
	public calculatrice myCalc;

	public void Loot() {
		gameObject.name = "LOOTED";
		GameObject loot = Instantiate(Resources.Load("Loots/lootBag") as GameObject) as GameObject;
		loot.name = "lootBag";
		loot.transform.position = transform.position;
		lootDrop ld = loot.GetComponent<lootDrop>();
		ld.myCalc = myCalc;
		ld.Hero = GameObject.Find("Hero").GetComponent<characterControl>();
		ld.forceLevel = myCalc.PlayerLevel;
		ld.forceQuality = 2;
		ld.Init();
	}
}
