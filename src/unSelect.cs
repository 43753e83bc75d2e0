/*
 * Moves auto-targeting to the next target when clicked, and also when a connected gamepad flags a
 * target switch while the hero is active; Update clears that flag so each press triggers only
 * once.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class unSelect : MonoBehaviour
{
	private characterControl HeroScript;

	private int lastState;

	private targetArea autoTargeting;

	private void Start()
	{
		this.HeroScript = GameObject.Find("Hero").GetComponent<characterControl>();
		this.autoTargeting = GameObject.Find("TargetArea").GetComponent<targetArea>();
	}

	private void OnClick()
	{
		this.autoTargeting.nextTarget();
	}

	private void Update()
	{
		if (this.HeroScript.isConnectedMoga && this.HeroScript.currentState == playerState.m_Active && this.HeroScript.joyswitchTarget)
		{
			this.HeroScript.joyswitchTarget = false;
			this.OnClick();
		}
	}
}
