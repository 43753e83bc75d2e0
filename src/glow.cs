/*
 * While the renderer is visible, the object's scale pulses between its starting scale and that
 * scale plus (x, y, z), switching target each time a counter climbs past timer or falls below
 * zero. Visibility callbacks start and stop the pulse.
 */
using UnityEngine;

public class glow : MonoBehaviour {

	Vector3 myScale;
	Vector3 destination;
	Transform myTransform;
	bool sens;
	public float x;
	public float y;
	public float z;
	bool isRunning;
	/// <summary>
	/// Starting below zero makes the first running frame choose the enlarged target.
	/// </summary>
	float thisTimer = -1;
	public float timer = 1;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		myScale = myTransform.localScale;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (isRunning) {
			if (thisTimer > timer && sens == true) {
				destination = new Vector3 (myScale.x, myScale.y, myScale.z);
				sens = false;
			} else if (thisTimer < 0 && sens == false) {
				destination = new Vector3 (myScale.x + x, myScale.y + y, myScale.z + z);	
				sens = true;
			}
		
			if (sens == true) {
				thisTimer += Time.deltaTime;
			} else {
				thisTimer -= Time.deltaTime;
			}

			// Each frame covers only a deltaTime fraction of the remaining gap, so the scale eases
			// toward the target and may switch before reaching it.
			myTransform.localScale = Vector3.Lerp (myTransform.localScale, destination, Time.deltaTime);
		}
	}

	void OnBecameVisible(){
		isRunning = true;
	}

	void OnBecameInvisible(){
		isRunning = false;
	}
}
