/*
 * On press, swaps a password panel and a connect panel, with sens choosing the direction. When
 * sens is true, Password slides from y -1000 up to 0 after 0.3 s while Connect leaves from 0 to
 * 1000 at once. When sens is false, Password leaves upward and Connect slides back in from -1000.
 * Every press enables okbutton.
 */
using UnityEngine;

public class passwordRecover : MonoBehaviour {

	public Transform Password;
	public Transform Connect;
	public UIButton okbutton;

	/// <summary>
	/// Nothing here changes it, so each instance always plays the same direction.
	/// </summary>
	public bool sens = true;


	void OnPress(bool isDown) 
	{
		if (isDown)
		{
			okbutton.isEnabled = true;

			if(sens)
			{
				// Each tween is disabled before its endpoints and delay are rewritten, then reset
				// and re-enabled so it replays from the new start.
				Password.gameObject.GetComponent<TweenPosition>().enabled = false;
				Password.gameObject.GetComponent<TweenPosition>().from.x = 460;
				Password.gameObject.GetComponent<TweenPosition>().from.y = -1000;
				Password.gameObject.GetComponent<TweenPosition>().to.x = 460;
				Password.gameObject.GetComponent<TweenPosition>().to.y = 0;
				// The 0.3 s delay lets Connect start leaving before Password arrives at the same x
				// of 460.
				Password.gameObject.GetComponent<TweenPosition>().delay = 0.3f;
				Password.gameObject.GetComponent<TweenPosition>().Reset();
				Password.gameObject.GetComponent<TweenPosition>().enabled = true;

				Connect.gameObject.GetComponent<TweenPosition>().enabled = false;
				Connect.gameObject.GetComponent<TweenPosition>().from.x = 460;
				Connect.gameObject.GetComponent<TweenPosition>().from.y = 0;
				Connect.gameObject.GetComponent<TweenPosition>().to.x = 460;
				Connect.gameObject.GetComponent<TweenPosition>().to.y = 1000;
				Connect.gameObject.GetComponent<TweenPosition>().delay = 0.0f;
				Connect.gameObject.GetComponent<TweenPosition>().Reset();
				Connect.gameObject.GetComponent<TweenPosition>().enabled = true;
			}
			else
			{
				Password.gameObject.GetComponent<TweenPosition>().enabled = false;
				Password.gameObject.GetComponent<TweenPosition>().from.x = 460;
				Password.gameObject.GetComponent<TweenPosition>().from.y = 0;
				Password.gameObject.GetComponent<TweenPosition>().to.x = 460;
				Password.gameObject.GetComponent<TweenPosition>().to.y = 1000;
				Password.gameObject.GetComponent<TweenPosition>().delay = 0.0f;
				Password.gameObject.GetComponent<TweenPosition>().Reset();
				Password.gameObject.GetComponent<TweenPosition>().enabled = true;
				
				Connect.gameObject.GetComponent<TweenPosition>().enabled = false;
				Connect.gameObject.GetComponent<TweenPosition>().from.x = 460;
				Connect.gameObject.GetComponent<TweenPosition>().from.y = -1000;
				Connect.gameObject.GetComponent<TweenPosition>().to.x = 460;
				Connect.gameObject.GetComponent<TweenPosition>().to.y = 0;
				Connect.gameObject.GetComponent<TweenPosition>().delay = 0.3f;
				Connect.gameObject.GetComponent<TweenPosition>().Reset();
				Connect.gameObject.GetComponent<TweenPosition>().enabled = true;
			}
		}
	}
}
