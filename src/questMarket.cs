/*
 * Removes this object once the loaded character's story flag for this entry is set. When save
 * slots 37 or 38 are set, flags story+4 or story+8 must also be set.
 */
using UnityEngine;

public class questMarket : MonoBehaviour {
	public int story;
	// Use this for initialization
	void Start () {
		bool isOK=true;
		if(PlayerPrefs.GetInt("STORY"+PlayerPrefs.GetInt("LOADCHAR")+"_"+story)==0)isOK=false;
		if(PlayerPrefs.GetInt("STORY"+PlayerPrefs.GetInt("LOADCHAR")+"_"+(story+4))==0 && PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_37")==1)isOK=false;
		if(PlayerPrefs.GetInt("STORY"+PlayerPrefs.GetInt("LOADCHAR")+"_"+(story+8))==0 && PlayerPrefs.GetInt("SAVE"+PlayerPrefs.GetInt("LOADCHAR")+"_38")==1)isOK=false;
		if(isOK){
			Destroy(gameObject);
		}
	}
}
