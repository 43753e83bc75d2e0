using UnityEngine;

public class purchaseFullButton : MonoBehaviour {

	void OnClick () 
	{

#if !UNITY_WEBPLAYER 

		if (GameObject.Find("Camera") && GameObject.Find("Camera").GetComponent<unibil>())
		{
			GameObject.Find("Camera").GetComponent<unibil>().Purchase("premiumpackage");
		}
#endif

	}

}
