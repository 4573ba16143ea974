// Stand-in for the in-app billing service (UnityEngine.Purchasing): products from the builder; every purchase fails unpaid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum PurchaseProcessingResult { Complete }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }

    public interface IPurchasingModule { }

    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductType type { get; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedDescription { get; }
        public string localizedPriceString { get; }

        public ProductMetadata(string localizedDescription, string localizedPriceString)
        {
            this.localizedDescription = localizedDescription;
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }

        internal Product(string id, ProductType type)
        {
            definition = new ProductDefinition(id, type);
            // The description is the product id and the price string is empty, where Unity IAP
            // fills both from the store.
            metadata = new ProductMetadata(id, "");
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }
    }

    // Made by a store after a paid purchase; no purchase is paid here, so nothing makes one.
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("[billing] store ready with " + builder.products.Count + " products (no payments here)");
            // OnInitialized is called at once, before Initialize returns; Unity IAP calls the
            // listener later, once the store has answered.
            listener.OnInitialized(new StoreController(listener, builder.products.ToArray()), new ExtensionProvider());
        }

        class ExtensionProvider : IExtensionProvider { }

        class StoreController : IStoreController
        {
            readonly IStoreListener listener;

            public ProductCollection products { get; }

            public StoreController(IStoreListener listener, Product[] products)
            {
                this.listener = listener;
                this.products = new ProductCollection(products);
            }

            /// <summary>
            /// No store flow runs: a known product fails with PaymentDeclined and an unknown id
            /// with ProductUnavailable, both before InitiatePurchase returns.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                Product product = System.Array.Find(products.all, p => p.definition.id == productId);
                if (product == null)
                {
                    Debug.Log("[billing] purchase of " + productId + ": no such product");
                    listener.OnPurchaseFailed(new Product(productId, ProductType.Consumable), PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                Debug.Log("[billing] purchase of " + productId + ": payment declined, nothing charged or granted");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
