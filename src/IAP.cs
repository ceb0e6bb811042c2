/*
 * Sells one non-consumable product through Unity Purchasing and sets
 * Prefs.Instance.IsNoAdsPurchased when it is bought. Start builds the product id and begins
 * initialization. The store reports back asynchronously through OnInitialized or
 * OnInitializeFailed, and purchases work only after OnInitialized has stored the controller. The
 * controller is static, so one successful initialization serves every IAP instance in later
 * scenes.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAP : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static fields survive scene loads, which lets Start skip initializing again.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Set only in Start, so Start must run before InitializePurchasing or BuyNoAds is used.
    /// </summary>
    public static string k_NoAds = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        // The id is the application identifier followed by "_noads", and it must match the product
        // set up in the store.
        k_NoAds = Application.identifier + "_noads";

        //Initialize Purchasing if not yet..
        if (m_StoreController == null)
            InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        // Stops a second Initialize call once the store is ready.
        if (IsInitialized())
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(k_NoAds, ProductType.NonConsumable);
        // Returns at once; the result arrives later through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references are set together in OnInitialized, and both must be present.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNoAds()
    {
        BuyProductID(k_NoAds);
    }

    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // WithID returns null for an id that is not in the catalog, so the next check covers
            // both an unknown id and an unavailable product.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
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
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer
        )
        {
            Debug.Log("RestorePurchases started ...");
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Stored statically, so IsInitialized becomes true for every IAP instance.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // After a failure, IsInitialized stays false, and later purchases log "Not initialized".
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Uses an exact, case-sensitive comparison with the id built in Start.
        if (String.Equals(args.purchasedProduct.definition.id, k_NoAds, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            //Set the no ads key..
            Prefs.Instance.IsNoAdsPurchased = true;
        }

        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Returning Complete tells Unity Purchasing the transaction is finished, for recognised
        // and unrecognised products alike.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
