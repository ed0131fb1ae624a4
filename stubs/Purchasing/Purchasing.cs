// Stand-in for the Unity IAP store (UnityEngine.Purchasing) and its empty Stores namespace. It
// never takes money: every purchase ends in OnPurchaseFailed. Only a test's own call to
// StandInStore.PayForTests switches it to pay, which then calls ProcessPurchase.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

namespace Stores { }

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductType type { get; }
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        /// <summary>
        /// Every product here is purchasable; in Unity IAP this depends on the product data the
        /// store returns.
        /// </summary>
        public bool availableToPurchase => true;
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        readonly List<Product> all;
        internal ProductCollection(List<Product> all) { this.all = all; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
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
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Initialization finishes synchronously inside this call and never fails, whereas Unity
        /// IAP answers later through OnInitialized or OnInitializeFailed.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
            => listener.OnInitialized(new StandInStore(listener, builder.definitions), new StandInStore.NoExtensions());
    }

    /// <summary>The store stand-in: it declines every purchase unless a test has switched it to pay.</summary>
    public class StandInStore : IStoreController
    {
        internal class NoExtensions : IExtensionProvider { }
        static bool pays;
        readonly IStoreListener listener;
        public ProductCollection products { get; }

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection(definitions.Select(d => new Product(d)).ToList());
        }

        /// <summary>Only for tests: makes later purchases succeed (true) or be declined again (false).</summary>
        internal static void PayForTests(bool value) => pays = value;

        public void InitiatePurchase(Product product)
        {
            Debug.Log("Store: purchase of " + product.definition.id + (pays ? " paid" : " declined"));
            // The PurchaseProcessingResult returned by the listener is discarded, so a Pending
            // answer is treated like Complete; Unity IAP keeps a pending purchase until it is
            // confirmed.
            if (pays) listener.ProcessPurchase(new PurchaseEventArgs(product));
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
