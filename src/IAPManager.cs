/*
 * Connects the game to Unity IAP for two consumable card packs. Start initializes purchasing,
 * storing the store controller and extensions in static fields shared by every instance, and the
 * Buy methods start a purchase only once both are set. ProcessPurchase then draws the pack
 * contents, adds them to the player's pool, and hands the cards and duplicate flags to ShopManager
 * for display.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so a second IAPManager sees the existing controller and skips initialising again.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    public static string CARDPACK_CONSUMABLE = "cardpack";
    public static string CARDPACK2_CONSUMABLE = "cardpack2";

    void Start()
    {
        InitializePurchasing();
    }
    public void InitializePurchasing()
    {
        if (m_StoreController != null)
        {
            return;
        }

        if (IsInitialized())
        {
            Debug.Log("Purchaser: Unity IAP has already been initialized");
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(CARDPACK_CONSUMABLE, ProductType.Consumable);
        builder.AddProduct(CARDPACK2_CONSUMABLE, ProductType.Consumable);
        // Initialization is asynchronous: the result arrives later in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNormalCardPack()
    {
        BuyProductID(CARDPACK_CONSUMABLE);
    }
    
    public void BuyBetterCardPack()
    {
        BuyProductID(CARDPACK2_CONSUMABLE);
    }

    /// <summary>
    /// The purchase is started asynchronously, with the result arriving in ProcessPurchase or
    /// OnPurchaseFailed; unknown or unavailable ids, and calls before initialization, only log.
    /// </summary>
    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchaser: Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("Purchaser: BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("Purchaser: BuyProductID FAIL. Unity IAP not initialized.");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("Purchaser: Unity IAP initialization succeeded");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// On failure the controller stays null, so later purchase calls log that IAP is not
    /// initialized.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Purchaser: Unity IAP initialization failed with error: " + error);
    }

    /// <summary>
    /// Products are matched by exact ordinal id; the two packs differ only in the argument passed
    /// to getCardPackContent.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, CARDPACK_CONSUMABLE, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            int[] cards = GameObject.Find("GameManager").GetComponent<CardpackContentScript>().getCardPackContent(1);
            bool[] dupes = new bool[0];
            // dupes is passed by ref, so whatever array add_to_pool assigns, not the empty
            // placeholder, is what showCardPack receives; a false return only adds a log line.
            bool nodupes = CloudVariables.add_to_pool(cards, ref dupes);
            if (!nodupes)
            {
                Debug.Log("IAPManager: One or more duplicates exist");
            }
            GameObject.Find("_Scripts").GetComponent<ShopManager>().increaseConcecutivePurchases();
            GameObject.Find("_Scripts").GetComponent<ShopManager>().showCardPack(cards, dupes);
        }else if(String.Equals(args.purchasedProduct.definition.id, CARDPACK2_CONSUMABLE, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            int[] cards = GameObject.Find("GameManager").GetComponent<CardpackContentScript>().getCardPackContent(2);
            bool[] dupes = new bool[0];
            bool nodupes = CloudVariables.add_to_pool(cards, ref dupes);
            if (!nodupes)
            {
                Debug.Log("IAPManager: One or more duplicates exist");
            }
            GameObject.Find("_Scripts").GetComponent<ShopManager>().increaseConcecutivePurchases();
            GameObject.Find("_Scripts").GetComponent<ShopManager>().showCardPack(cards, dupes);
        }else{
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete tells Unity IAP the consumable is finished so it is not delivered again; this
        // is returned for unrecognized ids too.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
