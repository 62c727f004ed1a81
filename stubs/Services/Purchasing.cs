// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that lists the configured products and answers unpaid; every purchase fails. Not Unity's code.
using System;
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
        public string storeSpecificId { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId ?? id; this.type = type; }
        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; } = "";
        public string localizedTitle { get; } = "";
        public string localizedDescription { get; } = "";
        public string isoCurrencyCode { get; } = "";
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase => false;
        public bool hasReceipt => false;
        internal Product(ProductDefinition d) => definition = d;
    }

    public class ProductCollection
    {
        readonly List<Product> products;
        internal ProductCollection(IEnumerable<Product> p) => products = p.ToList();
        public Product[] all => products.ToArray();
        public Product WithID(string id) => products.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product p) => purchasedProduct = p;
    }

    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IStoreExtension { }
    public interface IPurchasingModule { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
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

        sealed class Extensions : IExtensionProvider { public T GetExtension<T>() where T : IStoreExtension => default; }

        sealed class Store : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }
            public Store(IStoreListener l, IEnumerable<Product> p) { listener = l; products = new ProductCollection(p); }
            public void InitiatePurchase(Product product)
            {
                Debug.Log("[IAP stand-in] purchase of " + product?.definition.id + " declined: no payment available");
                listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PurchasingUnavailable);
            }
            public void InitiatePurchase(string productId) => InitiatePurchase(products.WithID(productId) ?? new Product(new ProductDefinition(productId, ProductType.Consumable)));
            public void ConfirmPendingPurchase(Product product) { }
        }
    }
}
