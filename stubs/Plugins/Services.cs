// Stand-ins for the ad service (AdManager) and the billing service (PurchaseHandler, Unibiller), not
// their code. No ad is shown; billing answers unpaid: nothing is bought and nothing is restored.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static void ShowAds() => Debug.Log("[ads] an ad was asked for; the ad stand-in shows none");
}

public class PurchaseHandler : MonoBehaviour
{
	public static PurchaseHandler purchaseHandler;

	void Awake() => purchaseHandler = this;

	public void PurchaseCoins(int index) => Debug.Log("[billing] purchase " + index + " not made: the billing stand-in answers unpaid");
}

public static class Unibiller
{
	public static void restoreTransactions() => Debug.Log("[billing] restore: nothing to restore");
}
