// Stand-in for Unity IAP (UnityEngine.Purchasing). Billing is not here: the store initializes at
// once with the registered products, each at the stand-in price 0.99, and answers every purchase
// as unpaid (OnPurchaseFailed). Only a test's own call to ApproveNextPurchase lets one through.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Keeps the registered products in a plain list built by ConfigurationBuilder and sends each
    /// purchase straight back to the listener that Initialize was given.
    /// </summary>
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum PurchaseProcessingResult { Complete }

    public sealed class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public sealed class ProductMetadata
    {
        public decimal localizedPrice { get { return 0.99m; } }
    }

    public sealed class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
    }

    public sealed class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public sealed class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public sealed class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public sealed class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        /// <summary>
        /// The module argument is ignored here, and AddProduct drops its ProductType, so consumable
        /// and non-consumable products behave alike in this stub.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool approveNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Unity IAP initializes asynchronously and gives the listener an extension provider;
            // this stub calls OnInitialized synchronously, inside Initialize, and passes null
            // extensions.
            listener.OnInitialized(new Store { listener = listener, products = builder.products }, null);
        }

        /// <summary>For tests only: the next purchase is paid. No start, setting or command calls it.</summary>
        public static void ApproveNextPurchase() { approveNext = true; }

        sealed class Store : IStoreController
        {
            internal IStoreListener listener;

            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product)
            {
                if (approveNext)
                {
                    approveNext = false;
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                    return;
                }
                Debug.Log("Store: " + product.definition.id + " was not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
