// Stand-in for Unity IAP (UnityEngine.Purchasing): Initialize answers OnInitialized with the builder's products at once. Every purchase answers unpaid (OnPurchaseFailed, PaymentDeclined) unless a test's own call sets UnityPurchasing.ApprovePurchases = true (default false; nothing else sets it); then ProcessPurchase gets the product.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing;

public enum ProductType { Consumable, NonConsumable, Subscription }
public enum PurchaseProcessingResult { Complete, Pending }
public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

public class ProductDefinition
{
    public string id { get; }
    /// <summary>
    /// Always the plain product id here; the real one can differ per store when store-specific ids
    /// are set.
    /// </summary>
    public string storeSpecificId => id;
    public ProductType type { get; }
    public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
}

public class Product
{
    public ProductDefinition definition { get; }
    /// <summary>
    /// Fixed true here; in Unity IAP it is false when the store does not offer the product.
    /// </summary>
    public bool availableToPurchase => true;
    public Product(ProductDefinition definition) { this.definition = definition; }
}

public class ProductCollection
{
    public Product[] all { get; }
    public ProductCollection(Product[] all) { this.all = all; }
    public Product WithID(string id) => Array.Find(all, p => p.definition.id == id);
}

public class PurchaseEventArgs
{
    public Product purchasedProduct { get; }
    public PurchaseEventArgs(Product product) { purchasedProduct = product; }
}

public interface IStoreListener
{
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
}

public interface IStoreController { ProductCollection products { get; } void InitiatePurchase(Product product); }
public interface IExtensionProvider { T GetExtension<T>(); }
public interface IAppleExtensions { void RestoreTransactions(Action<bool> callback); }
public interface IPurchasingModule { }

public class StandardPurchasingModule : IPurchasingModule
{
    public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
}

public class ConfigurationBuilder
{
    internal readonly List<Product> products = new List<Product>();
    public static ConfigurationBuilder Instance(IPurchasingModule module, params IPurchasingModule[] more) => new ConfigurationBuilder();
    public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new Product(new ProductDefinition(id, type))); return this; }
}

public static class UnityPurchasing
{
    // False: every purchase is declined. Only a test sets it true.
    public static bool ApprovePurchases { get; set; }

    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
    {
        var store = new Store { listener = listener, products = new ProductCollection(builder.products.ToArray()) };
        // The listener hears inside Initialize; Unity IAP first asks the store for its products,
        // then calls back later or calls OnInitializeFailed.
        listener.OnInitialized(store, store);
    }

    internal static void Reset() => ApprovePurchases = false;

    class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public IStoreListener listener;
        public ProductCollection products { get; set; }

        public void InitiatePurchase(Product product)
        {
            if (product == null || products.WithID(product.definition.id) == null) listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
            else if (ApprovePurchases) listener.ProcessPurchase(new PurchaseEventArgs(product));
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>() => this is T ext ? ext : default(T);
        public void RestoreTransactions(Action<bool> callback) => callback?.Invoke(true); // nothing bought, nothing to restore
    }
}
