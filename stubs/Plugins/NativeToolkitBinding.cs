// Stand-in for the NativeToolkit Unity plug-in binding (iOS, App Store purchases), which cannot be had here.
// It answers as the InAppBilling stand-in does: unpaid, unless a test set InAppBilling.PayNext.
public class NativeToolkitBinding
{
    public static void openMarket()
    {
    }

    public static void purchaseItem(string itemName, int quantity)
    {
        InAppBilling.Answer(itemName);
    }

    public static void closeMarket()
    {
    }
}
