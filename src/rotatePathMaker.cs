/*
 * Every 3 seconds after a 1 second delay, adds a random 0-179 degree turn about local Y, or resets
 * rotation to zero while deactivated.
 */
using UnityEngine;

public class rotatePathMaker : MonoBehaviour {
	private float Speed;
	private Transform myTransform;
	public bool activated=true;
	void Start () {
		myTransform=transform;
		InvokeRepeating("rotate",1,3);
	}
	
	void rotate () {
		if(activated){
			Speed=Random.Range(0,180);
			myTransform.localEulerAngles=new Vector3(myTransform.localEulerAngles.x,myTransform.localEulerAngles.y+Speed,myTransform.localEulerAngles.z);
		}else{
			myTransform.localEulerAngles=new Vector3(0,0,0);
		}
	}
}
