/*
 * Calls the method named function on target's scripts by message, without argument.
 */
using System;
using UnityEngine;
using KGFUtils.Settings;

public class buttonGenericClick : MonoBehaviour {
	public GameObject target;
	public String function;

	void OnClick() {
		target.SendMessage(function);
	}
}
