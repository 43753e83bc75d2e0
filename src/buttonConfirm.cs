/*
 * Reports value to target by sending it the checkRetour message on click.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class buttonConfirm : MonoBehaviour
{
	public GameObject target;
	public int value = 0;
	
	void OnClick() 
	{
		target.SendMessage("checkRetour",value);
	}
}
