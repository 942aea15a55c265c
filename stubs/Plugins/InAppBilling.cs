// Stand-in for the InAppBilling Unity plug-in (Android, Google Play billing), which cannot be had here.
// As the real one it answers by a message to "GameApplication"; with no store it always answers unpaid.
// Only a test may set PayNext, so that the next purchase answers paid.
using UnityEngine;

public class InAppBilling
{
    public static bool PayNext;

    public static void OpenMarket(string itemName)
    {
        Answer(itemName);
    }

    public static void CloseMarket()
    {
    }

    internal static void Answer(string itemName)
    {
        GameObject application = GameObject.Find("GameApplication");

        if (PayNext)
        {
            PayNext = false;
            application.SendMessage("OnBuyCashItem", itemName);
        }
        else
        {
            application.SendMessage("OnFailedToBuyItem", "BILLING_UNAVAILABLE");
        }
    }
}
