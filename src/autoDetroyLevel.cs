/*
 * Hides the object below the floor for three seconds, then removes it unless the explored level
 * has reached levelToDestroy.
 */
using UnityEngine;

public class autoDetroyLevel : MonoBehaviour {

	public int levelToDestroy;
	// Use this for initialization
	void Start () {

		transform.localPosition = new Vector3(transform.localPosition.x, -10, transform.localPosition.z);
		Invoke("autoDestroy", 3);
	}

	void autoDestroy()
	{
		// The object is destroyed while PlayerMaxLevelExplored is below levelToDestroy; otherwise
		// it is raised to y = -1.11.
		if(GameObject.Find("Calculatrice").GetComponent<calculatrice>().PlayerMaxLevelExplored < levelToDestroy)
		{
		Destroy(this.gameObject);
		}
		else
		{
		transform.localPosition = new Vector3(transform.localPosition.x, -1.11f, transform.localPosition.z);		
		}
	}
}
