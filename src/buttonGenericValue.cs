using System;
using UnityEngine;

/// <summary>
/// Calls the method named by function on target, with value as its argument. A receiver is required.
/// </summary>
public class buttonGenericValue : MonoBehaviour {
	public GameObject target;
	public String function;
	public int value;

	void OnClick() {
		target.SendMessage(function, value);
	}
}
