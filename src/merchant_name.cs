/*
 * Adds a HUD element under HUDRoot that follows target, names it GOidentifier, and shows the
 * localized merchant name in yellow through HUDText. destroyHUD blanks the text of every child
 * label, and createHUD writes the name back in. Every direct child of the HUD object must carry a
 * UILabel.
 */
using UnityEngine;

public class merchant_name : MonoBehaviour {
public GameObject HUDprefab;
private GameObject myHud;
private HUDText mText;
public Transform target;
public string merchantName=string.Empty;
public string GOidentifier=string.Empty;

void Start () {
	myHud = NGUITools.AddChild(HUDRoot.go, HUDprefab);
	myHud.GetComponent<UIFollowTarget>().target = target;
	myHud.gameObject.name = GOidentifier;
	mText = myHud.GetComponentInChildren<HUDText>();
	mText.Add(Localization.instance.Get(merchantName), Color.yellow, 0f);
 	createHUD();
}	

/// <summary>
/// Labels are only cleared, not destroyed, so createHUD can refill the same objects.
/// </summary>
public void destroyHUD() {
		foreach (Transform child in myHud.transform)
   			child.gameObject.GetComponent<UILabel>().text = string.Empty;
}
public void createHUD() {
		foreach (Transform child in myHud.transform)
    		child.gameObject.GetComponent<UILabel>().text = Localization.instance.Get(merchantName);
}

}
