/*
 * Idles a display character and has it randomly attack or flinch. It uses the legacy Animation
 * component when no Animator is set, and Animator float parameters otherwise. Awake removes locked
 * characters, Start sets up clips or parameters, and Update rolls a reaction every 2 to 5 seconds.
 */
using UnityEngine;
using System.Collections;

public class animationPlay : MonoBehaviour {
	public Animator charAnimator;
	public int required;
	private float timing;
	void Awake(){
		// PlayerPrefs returns 0 for a missing key, so an unset fight flag counts as locked; a
		// required value of 0 or less skips the check.
		if(required>0 && PlayerPrefs.GetInt("fight_"+required)==0){
			Destroy(gameObject);
		}
	}
	void Start(){
		if(charAnimator==null){ 
			animation[ "idle" ].layer = 0;
			animation[ "idle" ].wrapMode = WrapMode.Loop;
			
			animation[ "run" ].layer = 1;
			animation[ "run" ].wrapMode = WrapMode.Loop;
			
			// Layer 2 ranks above idle and run, so these one-shot clips play over the loops.
			animation[ "attack" ].layer = 2;
			animation[ "attack" ].wrapMode = WrapMode.Once;
			
			animation[ "attack2" ].layer = 2;
			animation[ "attack2" ].wrapMode = WrapMode.Once;
			
			animation[ "gethit" ].layer = 2;
			animation[ "gethit" ].wrapMode = WrapMode.Once;
			
			animation[ "die" ].layer = 2;
			animation[ "die" ].wrapMode = WrapMode.Once;
			
			animation.Play("idle");
		}else{
			charAnimator.SetFloat("move",0);
			charAnimator.SetFloat("attack",0);
			charAnimator.SetFloat("hit",0);
			charAnimator.SetFloat("dead",0);
		}
	}
	void Update(){
		if(timing>0){
			timing-=Time.deltaTime;
		}else{
			// Roll 0-99: under 5 is a hit (5%), 5-14 is attack, 15-24 is attack2, and 25 or more
			// does nothing.
			int id=Random.Range(0,100);
			if(charAnimator==null){ 
				if(id<5){
					animation.CrossFade("gethit",0.2f);
				}else if(id<15){
					animation.CrossFade("attack",0.2f);
				}else if(id<25){
					animation.CrossFade("attack2",0.2f);
				}
			}else{
				if(id<5){
					charAnimator.SetFloat("hit",1.0f);
				}else if(id<15){
					charAnimator.SetFloat("attack",1.0f);
				}else if(id<25){
					charAnimator.SetFloat("attack",2.0f);
				}

				// Starts on every roll, even one that set nothing; it zeroes the parameters after
				// 0.5 s.
				StartCoroutine(resetAnimator());
			}
			timing=Random.value*3+2;
		}
	}
	IEnumerator resetAnimator(){
		yield return new WaitForSeconds (0.5f);
		charAnimator.SetFloat("hit",0);
		charAnimator.SetFloat("attack",0);
		charAnimator.SetFloat("attack",0);
	}
}
