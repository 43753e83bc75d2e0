using UnityEngine;

/// <summary>
/// The title scene's controller, on the object "Camera". Its buttons open the options, update and
/// credits panels by sliding them on screen from y = 1000.
/// </summary>
public class title : MonoBehaviour {

	public bool messaged;

	/// <summary>
	/// Sends every panel the title buttons open back off screen to y = 1000.
	/// </summary>
	public void hideAll () {
		hide("UIOptions");
		hide("UIUpdate");
		hide("UICredits");
	}

	void hide (string panel) {
		TweenPosition tween = GameObject.Find(panel).GetComponent<TweenPosition>();
		tween.enabled = false;
		tween.from = tween.transform.localPosition;
		tween.to = new Vector3(tween.from.x, 1000, tween.from.z);
		tween.delay = 0.0f;
		tween.Reset();
		tween.enabled = true;
	}

	public void showLoader () {
		GameObject.Find("Loader").transform.localPosition = new Vector3(0,0,0);
	}
}
