using UnityEngine;

public class preloader : MonoBehaviour {

	
	void Start ()
	{
		// Progress is stored per slot under the picked slot number, e.g. LOADCHAR 2 reads
		// SAVE2_25.
		int toloa=PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_25");
		if(toloa==0){Application.LoadLevel("CHAPTER_0_TYPE_0");}
		else if(toloa <5){Application.LoadLevel("CHAPTER_1_TYPE_"+PlayerPrefs.GetInt("LEVELS_1_"+toloa));}
		else if(toloa <9){Application.LoadLevel("CHAPTER_2_TYPE_"+PlayerPrefs.GetInt("LEVELS_2_"+(toloa-4)));}
		else if(toloa <13){Application.LoadLevel("CHAPTER_3_TYPE_"+PlayerPrefs.GetInt("LEVELS_3_"+(toloa-8)));}
		else if(toloa==13){Application.LoadLevel("CHAPTER_4_TYPE_1");}
	}
}
