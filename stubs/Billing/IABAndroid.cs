// Stand-in for the Android in-app billing plug-in: no payment is ever taken here, so every purchase answers unpaid,
// with the plug-in's failure message to the object that asked (as a native plug-in's UnitySendMessage does).
using UnityEngine;

public static class IABAndroid
{
	public static void purchaseProduct(string productId, GameObject listener)
	{
		Debug.Log("[Billing] purchase " + productId + ": unpaid");
		listener.SendMessage("purchaseFailed", "unpaid");
	}
}
