// Stand-in for the Google Play billing plug-in: inventory holds no purchases and every purchase
// ends unpaid; nothing is ever owned.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
}

#pragma warning disable 0067
public static class GoogleIABManager
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

	internal static void raisePurchaseFailed(string error, int code) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, code); }
	internal static void raiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); }

	public static void ResetStandIn()
	{
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		queryInventorySucceededEvent = null;
		queryInventoryFailedEvent = null;
		consumePurchaseSucceededEvent = null;
	}
}
#pragma warning restore 0067

public static class GoogleIAB
{
	// Host: what the game asked for.
	public static readonly List<string> QueriedSkus = new List<string>();
	public static readonly List<string> PurchaseRequests = new List<string>();
	public static readonly List<string> ConsumeRequests = new List<string>();

	/// <summary>
	/// The key is ignored and no billing setup happens, so no setup event is raised, unlike the
	/// plug-in, which starts billing with it.
	/// </summary>
	public static void init(string publicKey)
	{
	}

	public static void queryInventory(string[] skus)
	{
		QueriedSkus.AddRange(skus);
		Host.Later(() => GoogleIABManager.raiseQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		PurchaseRequests.Add(sku);
		Host.Later(() => GoogleIABManager.raisePurchaseFailed("unpaid: " + sku, 1));
	}

	// Nothing is owned, so nothing is consumed.
	public static void consumeProduct(string sku)
	{
		ConsumeRequests.Add(sku);
	}

	public static void ResetStandIn()
	{
		QueriedSkus.Clear();
		PurchaseRequests.Clear();
		ConsumeRequests.Clear();
	}
}
