using UnityEngine;

/// <summary>
/// Tutorial panel, parked off screen at x=-3000 like the other panels. A click on it hides it again.
/// </summary>
public class UITuto : MonoBehaviour {

	public void activate() {
		transform.localPosition = Vector3.zero;
	}

	void OnClick() {
		transform.localPosition = new Vector3(-3000, 0, 0);
	}
}
