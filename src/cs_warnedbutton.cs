/*
 * When pressed, moves Warning 1000 local units up and puts CharName at its parent's origin.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class cs_warnedbutton : MonoBehaviour 
{
    void OnPress (bool isDown)
    {
        // Acts on press-down only.
        if (isDown)
        {
            GameObject.Find("Warning").transform.localPosition = new Vector3(0,1000,0);
            GameObject.Find("CharName").transform.localPosition = new Vector3(0,0,0);
        }
    }
}
