// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that lists the configured products and answers unpaid; every purchase fails. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductDefinition(string id, ProductType type) => this.id = id;
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; } = "";
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        internal Product(ProductDefinition d) => definition = d;
    }

    public class ProductCollection
    {
        readonly List<Product> products;
        internal ProductCollection(IEnumerable<Product> p) => products = p.ToList();
        public Product WithID(string id) => products.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product p) => purchasedProduct = p;
    }

    public interface IExtensionProvider { }
    public interface IPurchasingModule { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id, type)); return this; }
    }

    public static class UnityPurchasing
    {
        // The store is reachable and lists the products, but it has no payment: no product can be bought.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
            => listener.OnInitialized(new Store(listener, builder.products.Select(d => new Product(d))), new Extensions());

        sealed class Extensions : IExtensionProvider { }

        sealed class Store : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }
            public Store(IStoreListener l, IEnumerable<Product> p) { listener = l; products = new ProductCollection(p); }
            public void InitiatePurchase(string productId)
            {
                var product = products.WithID(productId);
                Debug.Log("[IAP stand-in] purchase of " + productId + " declined: no payment available");
                listener.OnPurchaseFailed(product ?? new Product(new ProductDefinition(productId, ProductType.Consumable)), product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PurchasingUnavailable);
            }
        }
    }
}
