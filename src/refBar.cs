/*
 * Holds a ShowHP reference for other code; it has no behaviour.
 */
using UnityEngine;

public class refBar : MonoBehaviour {
	public ShowHP HPSrite;
}
