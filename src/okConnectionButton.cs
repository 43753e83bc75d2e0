/*
 * On press, sets the messaged flag on the title component found on the Camera object and swaps two
 * panels with position tweens. CreateAccount is snapped to (460, -72), then slides from y 1000
 * down to 0 after 0.3 s. InfoAccount slides from y 0 up to 1000 at once, so the outgoing panel
 * starts leaving before the new one arrives.
 */
using UnityEngine;

public class okConnectionButton : MonoBehaviour {

	/// <summary>
	/// Looked up in Start, so an object named Camera with a title component must exist by then.
	/// </summary>
	private title myTitle;


	void Start () {
		myTitle = GameObject.Find("Camera").GetComponent<title>();
	}

	
	void OnPress(bool isDown)
	{
		if (isDown)
		{
			myTitle.messaged = true;

			GameObject.Find("CreateAccount").transform.localPosition = new Vector3(460, -72, 0);		
			// Each tween is disabled before its from, to and delay are rewritten, then reset and
			// re-enabled so it replays with the new values.
			GameObject.Find("CreateAccount").gameObject.GetComponent<TweenPosition>().enabled = false;
			GameObject.Find("CreateAccount").gameObject.GetComponent<TweenPosition>().from.x = 460;
			GameObject.Find("CreateAccount").gameObject.GetComponent<TweenPosition>().from.y = 1000;
			GameObject.Find("CreateAccount").gameObject.GetComponent<TweenPosition>().to.x = 460;
			GameObject.Find("CreateAccount").gameObject.GetComponent<TweenPosition>().to.y = 0;
			GameObject.Find("CreateAccount").gameObject.GetComponent<TweenPosition>().delay = 0.3f;
			GameObject.Find("CreateAccount").gameObject.GetComponent<TweenPosition>().Reset();
			GameObject.Find("CreateAccount").gameObject.GetComponent<TweenPosition>().enabled = true;

			GameObject.Find("InfoAccount").gameObject.GetComponent<TweenPosition>().enabled = false;
			GameObject.Find("InfoAccount").gameObject.GetComponent<TweenPosition>().from.x = 460;
			GameObject.Find("InfoAccount").gameObject.GetComponent<TweenPosition>().from.y = 0;
			GameObject.Find("InfoAccount").gameObject.GetComponent<TweenPosition>().to.x = 460;
			GameObject.Find("InfoAccount").gameObject.GetComponent<TweenPosition>().to.y = 1000;
			GameObject.Find("InfoAccount").gameObject.GetComponent<TweenPosition>().delay = 0.0f;
			GameObject.Find("InfoAccount").gameObject.GetComponent<TweenPosition>().Reset();
			GameObject.Find("InfoAccount").gameObject.GetComponent<TweenPosition>().enabled = true;
		}
	}
}
