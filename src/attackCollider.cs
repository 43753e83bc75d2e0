/*
 * Gives the hero's weapon a trigger that is armed for half a second per attack and reports each
 * monster it touches at most once per swing to characterControl.externalHit.
 */
using UnityEngine;
using System.Collections.Generic;

public class attackCollider : MonoBehaviour {

	public Collider thisCol;
	private characterControl Hero;
	private int attaqueEnCours;
	private List<GameObject> hurted = new List<GameObject>();

	// Use this for initialization
	void Start () {
		Hero = GameObject.Find("Hero").GetComponent<characterControl>();
		// Registers this component with the hero.
		Hero.myAttackCollider = gameObject.GetComponent<attackCollider>();
	}

	public void degaine(int attaque)
	{
		attaqueEnCours = attaque;
		thisCol.enabled = true;
		// rengaine disarms the trigger and forgets the monsters hit during this swing.
		Invoke("rengaine", 0.5f);

	}


	void rengaine()
	{
		attaqueEnCours = 0;
		thisCol.enabled = false;
		hurted = new List<GameObject>();
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name == "monster")
		{
			checkTape(col.gameObject);
		}
	}

	public void checkTape(GameObject thisMonstre)
	{
		// Zero means no attack is in progress.
		if(attaqueEnCours == 0)
		{
			return;
		}
		if(hurted.Contains(thisMonstre))
		{
			return;
		}
		hurted.Add(thisMonstre);
		Hero.externalHit(attaqueEnCours, thisMonstre);
	}
}
