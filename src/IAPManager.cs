/*
 * Sells coin packs and two one-time unlocks through Unity IAP, and records each purchase in
 * PlayerPrefs. Start registers the ten product IDs with a ConfigurationBuilder. The store then
 * answers through the IStoreListener callbacks: OnInitialized stores the controller and extension
 * provider in static fields, which every later call checks before acting. The Buy methods all go
 * through BuyProductID, which only starts an asynchronous purchase; coins or flags are granted
 * later, when the store calls ProcessPurchase. Because the store handles are static, an instance
 * created in a later scene finds them already set and skips initialization.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static so the handles survive scene changes and are shared by every instance. They stay null
    /// until OnInitialized runs, and IsInitialized and Start test for that.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static IAPManager IAPManagerInstance{
		get;
		set;
	}
    /// <summary>
    /// These product IDs are passed to the store, and ProcessPurchase compares against them with
    /// ordinal, case-sensitive equality, so each must match the store's configured ID exactly.
    /// </summary>
    public static string Add_50_coins = "golds50";
    public static string Add_100_coins = "gold100";
    public static string Add_400_coins = "gold400";
    public static string Add_1000_coins = "gold1000";
    public static string Add_2000_coins = "gold2000";
    public static string Add_5000_coins = "gold5000";
    public static string Add_10000_coins = "gold10000";
    public static string Add_15000_coins = "gold15000";
    public static string Remove_Ads = "remove_ads";
    public static string Buy_All_Levels = "buy_all_levels";
   
    //Subscription IDs
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    
	void Awake(){

		IAPManagerInstance = this;
	}

    void Start()
    {
        // Skips the builder when an earlier instance has already initialized the shared static
        // controller.
        if (m_StoreController == null)
        { InitializePurchasing(); }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {return;}
        // Consumables can be bought again and again and are finished by ProcessPurchase, while the
        // two non-consumables are one-time unlocks the store keeps on record.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(Add_50_coins, ProductType.Consumable);
		builder.AddProduct(Add_100_coins, ProductType.Consumable);
        builder.AddProduct(Add_400_coins, ProductType.Consumable);
        builder.AddProduct(Add_1000_coins, ProductType.Consumable);
        builder.AddProduct(Add_2000_coins, ProductType.Consumable);
        builder.AddProduct(Add_5000_coins, ProductType.Consumable);
        builder.AddProduct(Add_10000_coins, ProductType.Consumable);
        builder.AddProduct(Add_15000_coins, ProductType.Consumable);
        builder.AddProduct(Remove_Ads, ProductType.NonConsumable);
        builder.AddProduct(Buy_All_Levels, ProductType.NonConsumable);
       
        // Initialization is asynchronous: the result arrives in OnInitialized or
        // OnInitializeFailed, and until then IsInitialized makes every purchase or restore request
        // refuse and log.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // OnInitialized assigns both handles together, so either one being null means the store is
        // not ready.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    //For Incrementing Currency
    public void Buy50Coins()
    {
        BuyProductID(Add_50_coins);
    }
    public void Buy100Coins()
    {
        BuyProductID(Add_100_coins);
    }
    public void Buy400Coins()
    {
        BuyProductID(Add_400_coins);
    }
    public void Buy1000Coins()
    {
        BuyProductID(Add_1000_coins);
    }
    public void Buy2000Coins()
    {
        BuyProductID(Add_2000_coins);
    }
    public void Buy5000Coins()
    {
        BuyProductID(Add_5000_coins);
    }
    public void Buy10000Coins()
    {
        BuyProductID(Add_10000_coins);
    }
    public void Buy15000Coins()
    {
        BuyProductID(Add_15000_coins);
    }
    public void BuyRemoveAds()
    {
        BuyProductID(Remove_Ads);
    }
    public void BuyAllLevels()
    {
        BuyProductID(Buy_All_Levels);
    }
	  
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID returns null for an ID not registered in InitializePurchasing, and
            // availableToPurchase is false when the store did not return the product; in both
            // cases the method only logs.
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                
                // Returns at once; the outcome reaches ProcessPurchase on success or
                // OnPurchaseFailed otherwise.
                m_StoreController.InitiatePurchase(product);
            }
            else
            { Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");}
        }
        else
        {Debug.Log("BuyProductID FAIL. Not initialized.");}
    }


    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore runs only on iOS and macOS players; on any other platform it logs and does
        // nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback only reports whether the restore request finished; the restored
            // products themselves come back through ProcessPurchase.
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Each coin branch reads the balance with GetInt, which yields 0 when the key is absent,
        // adds the pack size and writes the sum back; for example, a balance of 120 plus gold100
        // becomes 220.
        if (string.Equals(args.purchasedProduct.definition.id, Add_50_coins, StringComparison.Ordinal))
        {
            
			int totalValue = PlayerPrefs.GetInt ("Coins");
			totalValue += 50;
			PlayerPrefs.SetInt ("Coins", totalValue);
        }
        else if(string.Equals(args.purchasedProduct.definition.id, Add_100_coins, StringComparison.Ordinal))
        {
			int totalValue = PlayerPrefs.GetInt ("Coins");
			totalValue += 100;
			PlayerPrefs.SetInt ("Coins", totalValue);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Add_400_coins, StringComparison.Ordinal))
        {

			int totalValue = PlayerPrefs.GetInt ("Coins");
			totalValue += 400;
			PlayerPrefs.SetInt ("Coins", totalValue);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Add_1000_coins, StringComparison.Ordinal))
        {

			int totalValue = PlayerPrefs.GetInt ("Coins");
			totalValue += 1000;
			PlayerPrefs.SetInt ("Coins", totalValue);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Add_2000_coins, StringComparison.Ordinal))
        {

			int totalValue = PlayerPrefs.GetInt ("Coins");
			totalValue += 2000;
			PlayerPrefs.SetInt ("Coins", totalValue);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Add_5000_coins, StringComparison.Ordinal))
        {
			int totalValue = PlayerPrefs.GetInt ("Coins");
			totalValue += 5000;
			PlayerPrefs.SetInt ("Coins", totalValue);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Add_10000_coins, StringComparison.Ordinal))
        {
			int totalValue = PlayerPrefs.GetInt ("Coins");
			totalValue += 10000;
			PlayerPrefs.SetInt ("Coins", totalValue);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Add_15000_coins, StringComparison.Ordinal))
        {
			int totalValue = PlayerPrefs.GetInt ("Coins");
			totalValue += 15000;
			PlayerPrefs.SetInt ("Coins", totalValue);
        }    
        else if (string.Equals(args.purchasedProduct.definition.id, Remove_Ads, StringComparison.Ordinal))
        {
			// Stored as 1 so the menu hides its remove-ads button the next time its Start runs.
			PlayerPrefs.SetInt ("RemoveAds", 1);
            ReaderXMLController.instance.Ads_Purchase = true;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Buy_All_Levels, StringComparison.Ordinal))
        {
			// The menu reads this flag in Start and unlocks every level when it is 1.
			PlayerPrefs.SetInt ("Buy_All_Levels", 1);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
       
        // Complete tells the store the purchase is finished, even for unrecognized IDs, so the
        // store does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
