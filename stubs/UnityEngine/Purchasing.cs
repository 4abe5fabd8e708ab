// Stand-in for Unity IAP (UnityEngine.Purchasing): products, failure reasons, the codeless IAPButton, and a
// store that answers unpaid: a purchase ends in onPurchaseFailed(product, PaymentDeclined).
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    // The store's answer to every purchase. Only test code may set `paid` (to see the paid path); the game and
    // the host leave it false, so no purchase is ever paid.
    public static class StandInStore
    {
        public static bool paid;

        internal static void Purchase(IAPButton button)
        {
            var product = new Product(button.productId);
            EngineHost.Print("purchase", button.productId + (paid ? " paid" : " declined"));
            if (paid)
                button.onPurchaseComplete.Invoke(product);
            else
                button.onPurchaseFailed.Invoke(product, PurchaseFailureReason.PaymentDeclined);
        }
    }

    // A click on the Button of the same object buys productId.
    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public IAPButton.OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public IAPButton.OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        void Start()
        {
            var button = GetComponent<Button>();
            if (button != null) button.onClick.AddListener(PurchaseProduct);
        }

        public void PurchaseProduct() { StandInStore.Purchase(this); }

        public class OnPurchaseCompletedEvent : UnityEvent<Product>
        {
        }
        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason>
        {
        }
    }

    public class Product
    {
        internal Product(string id) { definition = new ProductDefinition(id); }
        public ProductDefinition definition { get; }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id) { this.id = id; }
        public string id { get; }
    }

    public enum PurchaseFailureReason
    {
        UserCancelled,
        PaymentDeclined,
    }

}
