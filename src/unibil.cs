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
			return;
		}
		// The gold item packs need 1, 2 and 4 free bag slots in buttonMerchant: one item each.
		calculatrice myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
		if (item == "gold_item1") myCalc.GoldItemPack(1);
		else if (item == "gold_item2") myCalc.GoldItemPack(2);
		else if (item == "gold_item3") myCalc.GoldItemPack(4);
		else if (item == "lostozrelic") myCalc.GoldItemPackOZ(1);
	}
}
