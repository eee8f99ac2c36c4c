/*
 * Wraps Unity IAP. Start registers seven consumable products (coin1 to coin7) and initializes the
 * store once, keeping the controller in static fields so that later instances skip setup. Purchase
 * requests from IAPLink go through BuyProductID. The store's asynchronous ProcessPurchase callback
 * then either credits coin packs to the MoneySave float or, for coin7, marks the filter named in
 * IAPLink.FilterName as owned in PlayerPrefs. Each Awake reassigns Instance, so the most recently
 * woken IAPManager receives button calls.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;


public class IAPManager : MonoBehaviour, IStoreListener
{

    public static IAPManager Instance { set; get; }

    /// <summary>
    /// These are static so the initialized store survives scene loads; IsInitialized needs both
    /// this and the extension provider, which OnInitialized sets.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// These are store product ids; ProcessPurchase compares against them with ordinal,
    /// case-sensitive matching.
    /// </summary>
    public static string PRODUCT_GooglePlay_Coin_1 = "coin1";
    public static string PRODUCT_GooglePlay_Coin_2 = "coin2";
    public static string PRODUCT_GooglePlay_Coin_3 = "coin3";
    public static string PRODUCT_GooglePlay_Coin_4 = "coin4";
    public static string PRODUCT_GooglePlay_Coin_5 = "coin5";
    public static string PRODUCT_GooglePlay_Coin_6 = "coin6";
    public static string PRODUCT_GooglePlay_Coin_7 = "coin7";

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // A controller left by an earlier instance means the store is already set up, so no second
        // Initialize is sent.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // This also guards calls made from outside Start.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());


        // All seven are consumable, so coin7 can be bought again for each new filter.
        builder.AddProduct(PRODUCT_GooglePlay_Coin_1, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GooglePlay_Coin_2, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GooglePlay_Coin_3, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GooglePlay_Coin_4, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GooglePlay_Coin_5, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GooglePlay_Coin_6, ProductType.Consumable);
        builder.AddProduct(PRODUCT_GooglePlay_Coin_7, ProductType.Consumable);

        // Initialization is asynchronous and ends in OnInitialized or OnInitializeFailed; purchase
        // requests made before then only log a failure.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Coin1()
    {
        BuyProductID(PRODUCT_GooglePlay_Coin_1);

    }

    public void Coin2()
    {
        BuyProductID(PRODUCT_GooglePlay_Coin_2);
    }

    public void Coin3()
    {
        BuyProductID(PRODUCT_GooglePlay_Coin_3);

    }

    public void Coin4()
    {
        BuyProductID(PRODUCT_GooglePlay_Coin_4);

    }

    public void Coin5()
    {
        BuyProductID(PRODUCT_GooglePlay_Coin_5);

    }

    public void Coin6()
    {
        BuyProductID(PRODUCT_GooglePlay_Coin_6);

    }

    public void Coin7()
    {
        BuyProductID(PRODUCT_GooglePlay_Coin_7);

    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID looks the product up by id; an id that InitializePurchasing never registered
            // gives null, which leads to the failure log.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // This returns at once; the outcome arrives later through ProcessPurchase or
                // OnPurchaseFailed.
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

    public void RestorePurchases()
    {
        // Restoring needs the extension provider, which exists only after OnInitialized.
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Only iPhone and macOS players attempt a restore; every other platform just logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {

            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            apple.RestoreTransactions((bool result) =>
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

        // Storing both of these makes IsInitialized true, which enables BuyProductID and
        // RestorePurchases.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Checks the purchased id against the seven products in order; for example, MoneySave 500 plus
    /// a coin3 purchase becomes 4500.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GooglePlay_Coin_1, StringComparison.Ordinal))
        {
            Debug.Log("Money: 1000");
            PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + 1000);

        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GooglePlay_Coin_2, StringComparison.Ordinal))
        {
            Debug.Log("Money: 2500");
            PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + 2500);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GooglePlay_Coin_3, StringComparison.Ordinal))
        {
            Debug.Log("Money: 4000");
            PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + 4000);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GooglePlay_Coin_4, StringComparison.Ordinal))
        {
            Debug.Log("Money: 7000");
            PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + 7000);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GooglePlay_Coin_5, StringComparison.Ordinal))
        {
            Debug.Log("Money: 10000");
            PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + 10000);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GooglePlay_Coin_6, StringComparison.Ordinal))
        {
            Debug.Log("Money: 15000");
            PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + 15000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_GooglePlay_Coin_7, StringComparison.Ordinal))
        {
            Debug.Log("Filter: "+IAPLink.FilterName+"Done Buying!!");
            // Writes the key that FilterIAPManager and IAPLink check: with FilterName "Filter7",
            // this stores "Filter7Save" = "Filter7".
            PlayerPrefs.SetString(IAPLink.FilterName+"Save",IAPLink.FilterName);
        }

        else
        {
            Debug.Log(String.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for every id, including unrecognized ones, so the store treats each
        // transaction as finished.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific id and the reason; no PlayerPrefs change on a failed purchase.
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

}
