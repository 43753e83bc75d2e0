/*
 * Chapter select button: it greys out when unavailable, and otherwise loads the scene CHAPTER_
 * plus its number on press.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class button_chapter : MonoBehaviour {
	public int chapter;
	public bool available=false;

	void Start(){
		if(!available){
			gameObject.GetComponent<UIButton>().isEnabled=false;
		}
	}

	void OnPress (bool isDown){
		if(isDown && available)Application.LoadLevel("CHAPTER_"+chapter);
	}
}
