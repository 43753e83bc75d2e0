// Stand-in for the Unibill in-app billing plug-in (Unibiller). No store is reached: every purchase
// answers unpaid, failing, unless a test has asked for a paid answer.
using System;
using UnityEngine;

public static class Unibiller
{
	/// <summary>Only tests set this, each in its own call, to make purchases answer paid.</summary>
	public static bool answerPaid;

	public static event Action<string> onPurchaseComplete;

	public static void initiatePurchase(string productId)
	{
		Host.Print("purchase " + productId + ": " + (answerPaid ? "paid" : "not paid"));
		if (answerPaid) onPurchaseComplete?.Invoke(productId);
	}
}
