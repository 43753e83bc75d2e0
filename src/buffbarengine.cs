/*
 * Slides a bar of six spell buttons between panel x positions 0 and -550 through one
 * TweenPosition. Start enables each button from the loaded character's save keys. A checkReset
 * chain, rescheduled every second by Invoke, brings the panel back to x 0 a few seconds after it
 * reaches -550. OnClick moves the panel either way, and showIfNeeded sends it to -550 when any
 * spell button is enabled.
 */
using UnityEngine;

public class buffbarengine : MonoBehaviour
{
	public calculatrice MyCalc;
	public characterControl Hero;
	public Transform mypanel;
	public UIButton spell32;
	public UIButton spell33;
	public UIButton spell34;
	public UIButton spell35;
	public UIButton spell36;
	public UIButton spell37;
	public TweenPosition tweenMovement;
	public UISprite thisSprite;
	private int oldStatus;
	public int resetTimer;
	public int baseReset = 5;

	// Use this for initialization
	void Start ()
	{
		resetTimer = baseReset;
		MyCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
		Hero = GameObject.Find ("Hero").GetComponent <characterControl>();
		// Save keys are SAVE plus the loaded character index, an underscore and a slot number;
		// slot 25 is read here.
		int consumableAvailable = PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_25");
		int spellCount = 0;
		// x from 32 to 38 reads slots 83 to 89; x 38 counts toward spellCount but has no button.
		for (int x = 32 ; x < 39 ; x++) {
			int knew = PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_"+(x+51));
			if (knew > 0) {
				spellCount++;
				if (x == 32)
					spell32.isEnabled = true;
				if (x == 33)
					spell33.isEnabled = true;
				if (x == 34)
					spell34.isEnabled = true;
				if (x == 35)
					spell35.isEnabled = true;
				if (x == 36)
					spell36.isEnabled = true;
				if (x == 37)
					spell37.isEnabled = true;
			} else {
				if (x == 32)
					spell32.isEnabled = false;
				if (x == 33)
					spell33.isEnabled = false;
				if (x == 34)
					spell34.isEnabled = false;
				if (x == 35)
					spell35.isEnabled = false;
				if (x == 36)
					spell36.isEnabled = false;
				if (x == 37)
					spell37.isEnabled = false;
			}
		}

		// LET'S CHECK THE SPELLS
		if (consumableAvailable == 0 && !MyCalc.arena) {
			// When slot 25 is 0 outside the arena, the tween starts from -550 after 2 seconds
			// toward the target it already has; with no known spell it runs from -550 to 0. In
			// both cases the checkReset chain is not started.
			resetTimer = 0;
			tweenMovement.from = new Vector3(-550,100,0);
			tweenMovement.delay = 2;
			tweenMovement.Reset();
			tweenMovement.enabled = true;
		} else if (spellCount == 0) {
			resetTimer = 0;
			tweenMovement.from = new Vector3(-550,100,0);
			tweenMovement.to = new Vector3(0,100,0);
			tweenMovement.delay = 2;
			tweenMovement.Reset();
			tweenMovement.enabled = true;
		} else 
			checkReset();
	}
	
	void OnClick() {
		// x above -1 counts as position 0 and below -549 as -550, so clicks while the tween is
		// between the two do nothing.
		if (mypanel.localPosition.x > -1) {
			tweenMovement.to = new Vector3(-550,100,0);
			tweenMovement.from = new Vector3(0,100,0);
			tweenMovement.delay = 0;
			tweenMovement.Reset();
			tweenMovement.enabled = true;
			thisSprite.spriteName = "button_left";
			// With baseReset 5 the chain runs now (5 to 4), then ticks each second down to 0,
			// about 4 seconds later, when it slides the panel back if the panel has reached -550.
			resetTimer = baseReset;
			CancelInvoke("checkReset");
			checkReset();
		} else if (mypanel.localPosition.x < -549) {
			tweenMovement.from = new Vector3(-550,100,0);
			tweenMovement.to = new Vector3(0,100,0);
			tweenMovement.delay = 0;
			tweenMovement.Reset();
			tweenMovement.enabled = true;
			thisSprite.spriteName = "button_right";
			resetTimer = 0;
		} 
	}

	/// <summary>
	/// Counts down once per call and reschedules itself; once the timer is below 1 it keeps ticking
	/// until the panel sits at -550, then returns it to 0 and stops.
	/// </summary>
	private void checkReset() {
		resetTimer --;
		if (resetTimer < 1) {
			if (mypanel.localPosition.x < -549) {
				tweenMovement.from = new Vector3(-550,100,0);
				tweenMovement.to = new Vector3(0,100,0);
				tweenMovement.delay = 0;
				tweenMovement.Reset();
				tweenMovement.enabled = true;
				thisSprite.spriteName = "button_right";
				return;
			} 
		}
		Invoke("checkReset",1);
	}

	/// <summary>
	/// Only moves the panel when it is at x 0; a checkReset chain still running with its timer
	/// below 1 returns it on its next tick.
	/// </summary>
	public void showIfNeeded() {
		bool spelllistOnReset = false;
		// LET'S CHECK THE SPELLS
		if (spell32.isEnabled)
			spelllistOnReset = true;
		if (spell33.isEnabled)
			spelllistOnReset = true;
		if (spell34.isEnabled)
			spelllistOnReset = true;
		if (spell35.isEnabled)
			spelllistOnReset = true;
		if (spell36.isEnabled)
			spelllistOnReset = true;
		if (spell37.isEnabled)
			spelllistOnReset = true;
		if (spelllistOnReset) {
			if (mypanel.localPosition.x > -1) {
				tweenMovement.to = new Vector3(-550,100,0);
				tweenMovement.from = new Vector3(0,100,0);
				tweenMovement.delay = 0;
				tweenMovement.Reset();
				tweenMovement.enabled = true;
				thisSprite.spriteName = "button_left";
			} 
		}
	}
}
