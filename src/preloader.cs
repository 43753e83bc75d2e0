/*
 * Loads the scene matching the loaded character's saved progress; values 1 to 12 map to chapters 1
 * to 3 in bands of four.
 */
using UnityEngine;

public class preloader : MonoBehaviour {

	
	void Start ()
	{
		int savedLevel=PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_25");
		if(savedLevel==0){Application.LoadLevel("CHAPTER_0_TYPE_0");}
		else if(savedLevel <5){Application.LoadLevel("CHAPTER_1_TYPE_"+PlayerPrefs.GetInt("LEVELS_1_"+savedLevel));}
		else if(savedLevel <9){Application.LoadLevel("CHAPTER_2_TYPE_"+PlayerPrefs.GetInt("LEVELS_2_"+(savedLevel-4)));}
		else if(savedLevel <13){Application.LoadLevel("CHAPTER_3_TYPE_"+PlayerPrefs.GetInt("LEVELS_3_"+(savedLevel-8)));}
		else if(savedLevel==13){Application.LoadLevel("CHAPTER_4_TYPE_1");}
	}
}
