using UnityEngine;

/// <summary>
/// Hands in-app purchases to the billing plug-in and grants what a completed purchase buys.
/// </summary>
public class unibil : MonoBehaviour {

	void Start () {
		Unibiller.onPurchaseComplete += onPurchased;
	}

	void OnDestroy () {
		Unibiller.onPurchaseComplete -= onPurchased;
	}

	public void Purchase (string item) {
		Unibiller.initiatePurchase(item);
	}

	void onPurchased (string item) {
		if (item == "premiumpackage") {
			PlayerPrefs.SetInt("SOUNDMODE", 1);
			PlayerPrefs.Save();
		}
	}
}
