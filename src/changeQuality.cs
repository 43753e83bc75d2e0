/*
 * Click handler that applies the calculatrice quality preset for its field: -1 low, 0 medium, 1
 * high. Other values do nothing.
 */
using UnityEngine;

public class changeQuality : MonoBehaviour {
	
	public int quality;
	private calculatrice myCalc;
	
	void Start()
	{
		myCalc			= GameObject.Find("Calculatrice").GetComponent<calculatrice>();  	// on récupère le script calculatrice
	}
	
	void OnClick(){
		
		if (quality == -1) myCalc.QualityLow();
		else if (quality == 0) myCalc.QualityMed();
		else if (quality == 1) myCalc.QualityHi();
	}
	
}
