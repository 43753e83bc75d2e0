/*
 * On click, starts the scene change only if UIUpdate and UIOptions are not at y -22 and UICredits
 * is not at y 0. The change calls hideAll, moves Loader to the origin, waits 0.2 s and loads
 * charselection.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Interaction/Button Activate")]

public class playtoselect : MonoBehaviour {

	private title myTitle;


	// Use this for initialization
	void Start () 
	{
		myTitle = GameObject.Find("Camera").GetComponent<title>();
	}
	
	void OnClick ()
	{
		if(GameObject.Find("UIUpdate").transform.localPosition.y != -22)
		{
			if(GameObject.Find("UIOptions").transform.localPosition.y != -22)
			{
				if(GameObject.Find("UICredits").transform.localPosition.y != 0)
				{
					StartCoroutine("changeScene");
				}
			}
		}
	}


	IEnumerator changeScene()
	{
		myTitle.hideAll();

		GameObject.Find("Loader").transform.localPosition = new Vector3(0,0,0);		

		yield return new WaitForSeconds(0.2f);

		Application.LoadLevel("charselection");
	}
}
