/*
 * When pressed, shows the loader from the title component on the Camera object, then loads
 * CHAPTER_1.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class bestiaryButton : MonoBehaviour 
{
    void OnPress (bool isDown)
    {
        if (isDown)
        {
            GameObject.Find("Camera").GetComponent<title>().showLoader();
            Application.LoadLevel("CHAPTER_1");
        }
    }
}
