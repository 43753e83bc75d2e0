/*
 * Turns the object about its local Y axis by Speed degrees every frame.
 */
using UnityEngine;

public class rotate : MonoBehaviour {
	private Transform myTransform;
	public float Speed=0.4f;
	void Start () {
		myTransform=transform;
	}
	
	void Update () {
		myTransform.localEulerAngles=new Vector3(myTransform.localEulerAngles.x,myTransform.localEulerAngles.y+Speed,myTransform.localEulerAngles.z);
	}
}
