// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that knows the products the builder adds,
// gives each a localized price from its price list, and answers purchases. Every purchase is
// refused as unpaid (PaymentDeclined) unless a test's own code pays for it (UnityPurchasing.testPaidProductId).
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static StandardPurchasingModule instance;

        // The store's price list in US dollars, by product id; a product not listed costs defaultPrice.
        public static readonly Dictionary<string, decimal> prices = new Dictionary<string, decimal>();
        public static decimal defaultPrice = 0.99m;

        public static StandardPurchasingModule Instance()
        {
            if (instance == null) instance = new StandardPurchasingModule();
            return instance;
        }

        internal static string localizedPrice(string productId)
        {
            decimal price;
            if (!prices.TryGetValue(productId, out price)) price = defaultPrice;
            // The price is always in US dollars in en-US format, so the default 0.99 reads
            // "$0.99", unlike Unity IAP, whose prices come from the store in the buyer's currency.
            return price.ToString("C", CultureInfo.GetCultureInfo("en-US"));
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string priceString)
        {
            localizedPriceString = priceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }

        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
            // This is always true here, unlike Unity IAP, where the store can mark a product as
            // unavailable.
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> list;

        internal ProductCollection(List<Product> products) { list = products; }

        public Product WithID(string id)
        {
            return list.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!products.Exists(d => d.id == id)) products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Paid for by a test's own code: the next purchase of this product goes through (once);
        // every other purchase is declined. Nothing in the game or the host sets it.
        public static string testPaidProductId;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new List<Product>();
            foreach (ProductDefinition d in builder.products)
                products.Add(new Product(d, new ProductMetadata(StandardPurchasingModule.localizedPrice(d.id))));
            if (products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var store = new StoreController(listener, new ProductCollection(products));
            // The listener is called at once, inside Initialize, unlike Unity IAP, which
            // initializes asynchronously and calls back later.
            listener.OnInitialized(store, store);
        }

        class StoreController : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; private set; }

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                if (product == null) Debug.Log("Unable to purchase unknown product with id: " + productId);
                InitiatePurchase(product);
            }

            public void InitiatePurchase(Product product)
            {
                if (product == null)
                {
                    Debug.Log("Trying to purchase null Product");
                    return;
                }
                if (testPaidProductId != product.definition.id)
                {
                    Debug.Log("Purchase of " + product.definition.id + " declined: not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                testPaidProductId = null;
                // The returned result is ignored, so a Pending answer is never delivered again,
                // unlike Unity IAP, which keeps a pending purchase until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }
}
