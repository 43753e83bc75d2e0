using UnityEngine;

/// <summary>
/// On-screen stick. Angle 0 points up the stick and turns clockwise; force is the deflection, at most 1.
/// </summary>
public class JoystickCircle : MonoBehaviour {
	public float outputAngleRad;
	public float outputForce;

	void Update() {
		Vector3 stick = new Vector3(Moga_Input.GetAxis("Horizontal"), Moga_Input.GetAxis("Vertical"), 0);
		outputAngleRad = Mathf.Atan2(stick.x, stick.y);
		outputForce = stick.magnitude > 1 ? 1 : stick.magnitude;
	}
}
