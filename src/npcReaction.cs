/*
 * Animates town NPCs when the hero enters or leaves their trigger, choosing clips by the object's
 * own name. The wizard casts a spell, the stash opens and closes with a sound, and the named
 * vendors salute on arrival and talk on leaving.
 */
using UnityEngine;

public class npcReaction : MonoBehaviour {
	private characterControl hero;
	private void Start () {
		// The hero is found by name and cached for the stash sounds.
		hero=GameObject.Find("Hero").GetComponent<characterControl>();
		if(gameObject.name=="NPC_wizard"){
			// One-shot clips sit on layer 1, above the layer 0 idle, so they override it while
			// they play.
			animation[ "Idle" ].layer = 0;
			animation[ "Idle" ].wrapMode = WrapMode.Loop;
			
			animation[ "Staff Spell Circle" ].layer = 1;
			animation[ "Staff Spell Circle" ].wrapMode = WrapMode.Once;
			
			animation.Play("Idle");
		} else if(gameObject.name=="Stash"){
			animation[ "idle" ].layer = 0;
			animation[ "idle" ].wrapMode = WrapMode.Once;
			
			animation[ "open" ].layer = 1;
			animation[ "open" ].wrapMode = WrapMode.Once;

			animation[ "close" ].layer = 1;
			animation[ "close" ].wrapMode = WrapMode.Once;
			
			animation.Play("idle");
		} else {
			animation[ "idle" ].layer = 0;
			animation[ "idle" ].wrapMode = WrapMode.Loop;
			
			animation[ "salute" ].layer = 1;
			animation[ "salute" ].wrapMode = WrapMode.Once;

			animation[ "talk" ].layer = 1;
			animation[ "talk" ].wrapMode = WrapMode.Once;
			
			animation.Play("idle");
		}
	}
	private void OnTriggerEnter (Collider collision) {
		if(collision.gameObject.name=="Hero"){
			if(gameObject.name=="NPC_wizard"){
				animation.CrossFade("Staff Spell Circle");
				
			}else if(gameObject.name=="Stash"){
				// Stop clears any close clip still running, so open starts from the beginning.
				animation.Stop();
				animation.Play("open");
				hero.PlaySound(43);

			}else if(gameObject.name=="ARMOR"){
				animation.CrossFade("salute");
				
			}else if(gameObject.name=="POTIONS"){
				animation.CrossFade("salute");
				
			}else if(gameObject.name=="RANDOM"){
				animation.CrossFade("salute");
				
			}
		}
	}
	void OnTriggerExit (Collider collision) {
		if(collision.gameObject.name=="Hero"){
			if(gameObject.name=="Stash"){
				animation.Stop();
				animation.Play("close");
				hero.PlaySound(43);
				
			}else if(gameObject.name!="NPC_wizard"){	
				animation.CrossFade("talk");
			}
		}
	}
}
