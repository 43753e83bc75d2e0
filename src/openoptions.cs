/*
 * On click, brings the UIOptions panel in unless its local y is already -22, its resting position.
 * It calls hideAll on the Camera's title component, then tweens UIOptions from y 1000 to -22 with
 * no delay.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]

public class openoptions : MonoBehaviour {

	private title myTitle;


	void Start () {
		myTitle = GameObject.Find("Camera").GetComponent<title>();
	}
	
	void OnClick ()
	{
		if(GameObject.Find("UIOptions").transform.localPosition.y != -22)
		{
			myTitle.hideAll();

			GameObject.Find("UIOptions").gameObject.GetComponent<TweenPosition>().enabled = false;
			GameObject.Find("UIOptions").gameObject.GetComponent<TweenPosition>().from.y = 1000;
			GameObject.Find("UIOptions").gameObject.GetComponent<TweenPosition>().to.y = -22;
			GameObject.Find("UIOptions").gameObject.GetComponent<TweenPosition>().delay = 0.0f;
			GameObject.Find("UIOptions").gameObject.GetComponent<TweenPosition>().Reset();
			GameObject.Find("UIOptions").gameObject.GetComponent<TweenPosition>().enabled = true;
		}
	}
}
