/*
 * Sells five store products through Unity IAP: four consumable supply packs and one non-consumable
 * that turns ads off. Start begins initialization unless the static controller is already set, and
 * the store later calls OnInitialized, which fills the static controller and extension provider
 * that every purchase and restore checks first. Button handlers pass a product ID to BuyProductID,
 * and the store answers through ProcessPurchase or OnPurchaseFailed. ProcessPurchase adds currency
 * through Statistics.Stats and refreshes the SupplyText display, or, for the ads product, sets and
 * saves TimeHelper's flag and disables the options button.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Whichever instance ran Awake last is stored here; OptionsManager reaches purchasing through
    /// it.
    /// </summary>
    public static IAPManager Instance { get; set; } 

    /// <summary>
    /// Static, so a recreated IAPManager still sees an earlier store connection and Start skips
    /// initializing again.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// The builder registers these IDs and ProcessPurchase matches them ordinally, so a change has
    /// to agree in both places; the number in each name is the currency amount ProcessPurchase
    /// adds.
    /// </summary>
    public static string PRODUCT_1000_SUPPLIES = "supplies1000";
    public static string PRODUCT_6000_SUPPLIES = "supplies6000";
    public static string PRODUCT_14000_SUPPLIES = "supplies14000";
    public static string PRODUCT_30000_SUPPLIES = "supplies30000";
    public static string PRODUCT_NO_ADS = "noads";

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if(m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing ()
    {
        // Stops a second initialization once both the controller and the extensions are present.
        if (IsInitialized())
        {
            return;
        }
        
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        
        // Consumables can be bought again and again; the ads product is registered as
        // NonConsumable, so the store keeps its ownership.
        builder.AddProduct(PRODUCT_1000_SUPPLIES, ProductType.Consumable);
        builder.AddProduct(PRODUCT_6000_SUPPLIES, ProductType.Consumable);
        builder.AddProduct(PRODUCT_14000_SUPPLIES, ProductType.Consumable);
        builder.AddProduct(PRODUCT_30000_SUPPLIES, ProductType.Consumable);
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);
        
        // Initialization is asynchronous; the result arrives in OnInitialized or
        // OnInitializeFailed on this object.
        UnityPurchasing.Initialize(this, builder);
    }
    
    bool IsInitialized ()
    {
        // Both are assigned together only in OnInitialized, so this stays false until the store
        // has answered.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Product_1000_Supplies()
    {
        BuyProductID(PRODUCT_1000_SUPPLIES);
    }
    public void Product_6000_Supplies()
    {
        BuyProductID(PRODUCT_6000_SUPPLIES);
    }
    public void Product_14000_Supplies()
    {
        BuyProductID(PRODUCT_14000_SUPPLIES);
    }
    public void Product_30000_Supplies()
    {
        BuyProductID(PRODUCT_30000_SUPPLIES);
    }
    public void Product_No_Ads()
    {
        BuyProductID(PRODUCT_NO_ADS);
    }

    /// <summary>
    /// Logs and returns when the store is not ready or the product is unknown or unavailable;
    /// otherwise it starts an asynchronous purchase whose outcome comes back through
    /// ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductID (string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases ()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        
        // Restoring is attempted only on iPhone and macOS players, through the Apple store
        // extension.
        if (Application.platform == RuntimePlatform.IPhonePlayer || 
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback's result only tells whether the restore request itself ran; any
            // restored product is delivered through ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }
    

    public void OnInitializeFailed (InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Each pack adds its amount to the current total; for example, 2500 currency plus the 6000
        // pack calls UpdateCurrency(8500), which also saves and reports achievement progress.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_1000_SUPPLIES, StringComparison.Ordinal))
        {
            Statistics.Stats.UpdateCurrency(Statistics.Stats.Currency + 1000);
            SupplyText.GetCurrency(FindObjectOfType<SupplyText>().CurrencyText);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_6000_SUPPLIES, StringComparison.Ordinal))
        {
            Statistics.Stats.UpdateCurrency(Statistics.Stats.Currency + 6000);
            SupplyText.GetCurrency(FindObjectOfType<SupplyText>().CurrencyText);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_14000_SUPPLIES, StringComparison.Ordinal))
        {
            Statistics.Stats.UpdateCurrency(Statistics.Stats.Currency + 14000);
            SupplyText.GetCurrency(FindObjectOfType<SupplyText>().CurrencyText);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_30000_SUPPLIES, StringComparison.Ordinal))
        {
            Statistics.Stats.UpdateCurrency(Statistics.Stats.Currency + 30000);
            SupplyText.GetCurrency(FindObjectOfType<SupplyText>().CurrencyText);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
        {
            // The flag is saved through TimeHelper and the options button is disabled so the
            // purchase cannot be started again from the menu.
            TimeHelper.Instance.AdsOff = true;
            TimeHelper.Instance.SaveTimeHelper();
            OptionsManager.instance.AdsBtn.interactable = false;
        }
        else
        {
            Debug.Log(String.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for every ID, unrecognized ones included, which tells the store the
        // transaction is finished.
        return PurchaseProcessingResult.Complete;
    }
    
    public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID rather than the generic definition ID used elsewhere.
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
