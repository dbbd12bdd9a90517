/*
 * Connects Unity IAP to the game through a persistent singleton component that registers the
 * inspector-listed SKUs at Start. Unity IAP answers through the IStoreListener methods, which
 * store the controller and extension provider in static fields. Static entry points let any
 * MonoBehaviour buy or restore, and each call makes that caller the single static callback target,
 * so the latest caller gets the next purchase, failure or restore result. Buying and restoring
 * work only after OnInitialized has run, since both first check the two static fields.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System.Collections.Generic;


/// <summary>
/// Serializable so SKU entries can be edited in the inspector list on PELDERIXInAppPurchases.
/// </summary>
[System.Serializable]
public class SKU{
	public string ID;
	public ProductType productType;
}

public class PELDERIXInAppPurchases : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static so the store connection outlives this component and is shared by the static buy and
    /// restore helpers.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	public List<SKU> SKUS;

	public static PELDERIXInAppPurchases instance;
	/// <summary>
	/// Holds only the most recent caller of PurchaseItem or restorePurchases. It is null when that
	/// caller does not implement IGSSInAppPurchases.
	/// </summary>
	private static IGSSInAppPurchases callbackObj;

	public static void log(string msg){
		Debug.Log (msg);
	}

	/// <summary>
	/// Keeps the first instance. Later copies destroy their own GameObject, so reloading a scene
	/// does not add a second store listener.
	/// </summary>
	private void Awake(){
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}

		DontDestroyOnLoad (gameObject);
	}

    // Use this for initialization
    void Start()
    {
		// Also disables screen sleep for the rest of the session.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (m_StoreController == null)
        {
			log ("Initin IAP");
            InitializePurchasing();
			log ("Init IAP Done");
        }
    }

	public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Only Consumable and NonConsumable entries are registered; a SKU of any other product
		// type is skipped without a log.
		foreach (SKU skuInfo in SKUS) {
			if (skuInfo.productType == ProductType.Consumable) {
				builder.AddProduct (skuInfo.ID, ProductType.Consumable);
			} else if (skuInfo.productType == ProductType.NonConsumable) {
				builder.AddProduct (skuInfo.ID, ProductType.NonConsumable);
			}
		}

        // Initialization is asynchronous and finishes later in OnInitialized or
        // OnInitializeFailed, so the SKU count below is logged before the store is ready.
        UnityPurchasing.Initialize(this, builder);
		log ("SKU List Size::" + SKUS.Count);
    }


    /// <summary>
    /// Both are required: the controller for purchases and the provider for the Apple restore
    /// extension.
    /// </summary>
    private static bool IsInitialized()
    {
		return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public static void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // A product ID the store does not know gives null here, and a known one may be
            // unavailable; either case only logs.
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

	/// <summary>
	/// A null context makes this do nothing. A context that does not implement IGSSInAppPurchases
	/// still starts the purchase but gets no callback.
	/// </summary>
	public static void PurchaseItem(string sku, MonoBehaviour context){
		if (context != null) {
			callbackObj = context as IGSSInAppPurchases;
			BuyProductID (sku);
		}
	}

	public static void restorePurchases(MonoBehaviour context){
		if (context != null) {
			callbackObj = context as IGSSInAppPurchases;
			if (!IsInitialized()) {
				Debug.Log ("RestorePurchases FAIL. Not initialized.");
				return;
			}

			// Restore runs only on iOS and macOS, through the Apple extension. Its result callback
			// only logs; restored items are delivered through ProcessPurchase.
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
			{
				Debug.Log ("RestorePurchases started ...");
				var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();
				apple.RestoreTransactions ((result) => {
					Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				});
			} else {
				Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			}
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


    /// <summary>
    /// Returning Complete tells Unity IAP the purchase is finished, so it is not delivered again.
    /// With no callback target the purchase is still completed and only logged.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
		if (callbackObj != null) {
			callbackObj.PurchaseSuccessful (args.purchasedProduct.definition.id);
			Debug.Log ("InAppPurchases::callbackObj.PurchaseSuccessful");
		} else {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
		return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
		if (callbackObj != null) {
			callbackObj.PurchaseFailed (product.definition.id);
		}
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

	/// <summary>
	/// Reports the fixed SKU "restored" to the callback target, whatever the success value.
	/// </summary>
	public void onRestoreTransactionsFinished(bool success){
		if (callbackObj != null) {
			callbackObj.PurchaseSuccessful ("restored");
			Debug.Log ("InAppPurchases::callbackObj.PurchaseSuccessful");
		}
	}
    
}
