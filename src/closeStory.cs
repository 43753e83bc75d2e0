/*
 * Closes the story window and returns to the main window. It sets Time.timeScale back to 1 so game
 * time runs again, and moves the hero from m_Locked to m_Active; other states are left unchanged.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class closeStory : MonoBehaviour
{
	private calculatrice myCalc;

	// Use this for initialization
	void Start ()
	{
		myCalc			= GameObject.Find("Calculatrice").GetComponent<calculatrice>();  	// on récupère le script calculatrice
	}
	
	void OnClick()
	{
		myCalc.hideWindow("all");
		myCalc.showWindow("main");
		Time.timeScale 			= 1;
		
		if (GameObject.Find("Hero").GetComponent<characterControl>().currentState == playerState.m_Locked) GameObject.Find("Hero").GetComponent<characterControl>().currentState = playerState.m_Active; 
	}
}
