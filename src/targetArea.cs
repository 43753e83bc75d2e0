using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Trigger area around the hero. Monsters and barrels inside it can be targeted; CIBLE is the
/// marker put on the current target, parked on this area when there is none.
/// </summary>
public class targetArea : MonoBehaviour {
	public Transform CIBLE;
	private characterControl Hero;
	private calculatrice myCalc;
	private ShowHP HPBar;
	private List<GameObject> targets = new List<GameObject>();
	private List<GameObject> barrels = new List<GameObject>();

	void Start () {
		Hero = GameObject.Find("Hero").GetComponent<characterControl>();
		myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
		HPBar = GetComponent<refBar>().HPSrite;
		CIBLE = PoolManager.Pools["commonEffect"].Spawn("CIBLE", transform);
	}

	void OnTriggerEnter (Collider col) {
		monster mob = col.GetComponent<monster>();
		if (mob && mob.monsterName == "Barrel") barrels.Add(col.gameObject);
		else if (mob) targets.Add(col.gameObject);
	}

	void OnTriggerExit (Collider col) {
		targets.Remove(col.gameObject);
		barrels.Remove(col.gameObject);
	}

	public void SetTarget (GameObject target) {
		monster mob = target.GetComponent<monster>();
		Hero.Attacked = target;
		Hero.CibleToHurt = mob;
		Hero.LastTarget = target.transform;
		// The hero's death despawns the marker; the next target takes a new one.
		if (!CIBLE.gameObject.activeSelf) CIBLE = PoolManager.Pools["commonEffect"].Spawn("CIBLE");
		CIBLE.parent = target.transform;
		CIBLE.localPosition = Vector3.zero;
		mob.HPSprite = HPBar;
		HPBar.CIBLE = target;
		HPBar.UpdateHp(mob.maxHP, mob.HP);
	}

	/// <summary>
	/// Targets the monster after the current one. Barrels are cycled only when no monster is in the
	/// area and barrel targeting is on.
	/// </summary>
	public void nextTarget () {
		List<GameObject> list = targets;
		if (list.Count == 0 && myCalc.autoBarrils) list = barrels;
		if (list.Count > 0) SetTarget(list[(list.IndexOf(Hero.Attacked) + 1) % list.Count]);
	}

	public void removeTarget (GameObject target) {
		drop(targets, target);
	}

	public void removeBarrel (GameObject barrel) {
		drop(barrels, barrel);
	}

	/// <summary>
	/// The marker leaves the dead target before it is destroyed, and the hero moves on to the next
	/// one if it was his.
	/// </summary>
	void drop (List<GameObject> list, GameObject target) {
		list.Remove(target);
		if (CIBLE.parent == target.transform) {
			CIBLE.parent = transform;
			CIBLE.localPosition = Vector3.zero;
		}
		if (Hero.Attacked == target) {
			Hero.Attacked = null;
			Hero.CibleToHurt = null;
			nextTarget();
		}
	}
}
