// Stand-in for Unibill (the in-app purchase plug-in for Unity): the purchase results its events carry.
namespace Unibill
{
    /// <summary>A completed purchase.</summary>
    public class PurchaseEvent
    {
        public PurchasableItem PurchasedItem { get; private set; }
        public string Receipt { get; private set; }
    }

    /// <summary>A purchase the store refused, with why.</summary>
    public class PurchaseFailedEvent
    {
        internal PurchaseFailedEvent(PurchasableItem item, PurchaseFailureReason reason, string message)
        {
            PurchasedItem = item;
            Reason = reason;
            Message = message;
        }

        public PurchasableItem PurchasedItem { get; private set; }
        public PurchaseFailureReason Reason { get; private set; }
        public string Message { get; private set; }
    }

    /// <summary>Why a purchase failed; the game shows the name as a localized error term.</summary>
    public enum PurchaseFailureReason
    {
        BILLING_UNAVAILABLE
    }
}
