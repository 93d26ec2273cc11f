using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System;

/// <summary>
/// Singleton that registers the real-money items of StoreInventory with Unity IAP and applies
/// completed purchases to the game state.
/// </summary>
public class GCStoreManager : MonoBehaviour, IStoreListener
{
	// Variables
	bool							_isInitialized 		 = false;
	IStoreController 				m_StoreController    = null;
	IExtensionProvider 				m_StoreExtensionProvider = null;
	bool							_processingPayment   = false;
	StoreInventory					_storeInventory;

	// Functions
	private static GCStoreManager 	_instance;
	/// <summary>
	/// The lazy lookup expects a GCStoreManager already in the scene, because _instance.gameObject
	/// is used unchecked. It also builds a fresh inventory.
	/// </summary>
	public  static GCStoreManager   instance {
		get {
			if(_instance == null) {
				LoggingUtils.Log ("GCStoreManager Singleton Creation!");
				_instance = GameObject.FindObjectOfType<GCStoreManager>();
				// Tell unity not to destroy this object when loading a new scene!
				DontDestroyOnLoad(_instance.gameObject);

				//Create instance of StoreInventory to track all data
				_instance._storeInventory = new StoreInventory();
			}
			return _instance;
		}
	}

	/// <summary>
	/// The first instance becomes the singleton and builds its inventory. Every later instance
	/// destroys its own GameObject, so only one store listener remains.
	/// </summary>
	void Awake() {
		if (_instance == null) {
			LoggingUtils.Log ("GCStoreManager Awake(): _instance == null!");
			//If I am the first instance, make me the Singleton
			_instance = this;
			//Tell unity not to destroy this object when loading a new scene!
			DontDestroyOnLoad(this);

			//Create instance of StoreInventory to track all data
			_storeInventory = new StoreInventory();
		} else {
			LoggingUtils.Log ("GCStoreManager Awake(): Destroy other instance!");
			//Destroy if we are not the Singleton
			if (this != _instance) {
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Start runs after Awake, so _storeInventory exists before products are registered.
	/// </summary>
	void Start() {
		if (m_StoreController == null) {
			InitializePurchasing();
		}
	}

	/// <summary>
	/// Initializes in app billing with all the skus that need to be registered.
	/// </summary>
	public void InitializePurchasing() {
		LoggingUtils.Log ("GCStoreManager InitializePurchasing(): Start");

		// Only completed initialization is checked here. A call made while initialization is still
		// pending starts it again.
		if (IsInitialized()) { return; }

		// Create a builder, first passing in a suite of Unity provided stores.
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Add all of our StoreItem objects to Store SDK
		foreach (StoreItem storeItem in _storeInventory.Values) {
			// Only RealMoney items are registered. Each product id is skuBaseString plus the enum
			// name, which updateStoreInventory and ProcessPurchase strip off again.
			if (storeItem.priceType == PriceType.RealMoney) {
				LoggingUtils.Log (storeItem.itemCoreData.itemName);
				builder.AddProduct(StoreInventory.skuBaseString + storeItem.itemCoreData.productKey, storeItem.itemCoreData.productType);
			}
		}

		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);

		LoggingUtils.Log ("GCStoreManager InitializePurchasing(): End");
	}

	private bool IsInitialized() {
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	/// <summary>
	/// Both references are stored before updateStoreInventory, which reads m_StoreController.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) 
	{
		LoggingUtils.Log ("GCStoreManager OnInitialized: PASS");

		// Purchasing has succeeded initializing. Collect state.
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

        updateStoreInventory();
	}

	/// <summary>
	/// A failure is only logged. The references stay null, so a later PurchaseProduct or
	/// RestorePurchases call retries initialization.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		LoggingUtils.Log ("GCStoreManager OnInitializeFailed InitializationFailureReason:" + error);
	}

    /// <summary>
    /// Requires m_StoreController to be set. Store metadata overwrites the local price, currency
    /// code, name and description of each matching item.
    /// </summary>
    public void updateStoreInventory() {
        foreach (var product in m_StoreController.products.all) {
            LoggingUtils.Log("GCStoreManager updateStoreInvetory: product = " + product);

            // Base string is longer and breaks enum keys so we remove it
            string productIdWithoutBaseString = product.definition.id.Replace(StoreInventory.skuBaseString, string.Empty);
            // For example, skuBaseString + "remove_ads" becomes "remove_ads" and then
            // ItemCategory.remove_ads. Enum.Parse throws for any id that is not an ItemCategory
            // name.
            ItemCategory productItemCategoryParsed = (ItemCategory) Enum.Parse(typeof(ItemCategory), productIdWithoutBaseString);

            LoggingUtils.Log("GCStoreManager updateStoreInvetory: productIdWithoutBaseString = " + productIdWithoutBaseString);

            if (_storeInventory.ContainsKey(productItemCategoryParsed)) {
                StoreItem storeItem = _storeInventory[productItemCategoryParsed];
                storeItem.price = product.metadata.localizedPriceString;
                storeItem.currency_code = product.metadata.isoCurrencyCode;
                storeItem.itemCoreData.itemName = product.metadata.localizedTitle;
                storeItem.itemCoreData.itemDescription = product.metadata.localizedDescription;
            }
        }
    }

	public void updateGameStateWithExistingPurchases() {
	}

    /// <summary>
    /// Purchases the product given. Does not do anything if the Unity IAP SDK was unable to initialize or found no product.
    /// </summary>
    /// <param name="productId">Product identifier without the base string, e.g. remove_ads.</param>
    public void PurchaseProduct(string productId)
    {
        LoggingUtils.Log("GCStoreManager PurchaseProduct");

        // If Purchasing has not yet been set up ...
        if (m_StoreController == null) {
            LoggingUtils.Log ("GCStoreManager PurchaseProduct: FAIL. Not initialized.");

            // ... try to create unity IAP Instance
            this.InitializePurchasing();
            // The purchase is not queued; the caller must ask again once initialization has
            // completed.
            return;
        }

        // Check if we are initalized properly
        if (IsInitialized()) {

            // Prefix the productId with the skuBaseString
            Product product = m_StoreController.products.WithID(StoreInventory.skuBaseString + productId);

            // If the look-up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase) {
                // ProcessPurchase clears this flag when the purchase comes back.
                _processingPayment = true;

                LoggingUtils.Log(string.Format("GCStoreManager PurchaseProduct: Purchasing product asychronously: '{0}'", product.definition.id));

                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);

                LoggingUtils.Log(string.Format("GCStoreManager PurchaseProduct: Initiated purchase: '{0}'", product.definition.id));
            }
            // Otherwise ...
            else {
                LoggingUtils.Log ("GCStoreManager PurchaseProduct: FAIL. Not purchasing product, either is not found or is not available for purchase");
            } 
        }
        // Otherwise ...
        else {
            LoggingUtils.Log("GCStoreManager PurchaseProduct: FAIL. Not initialized.");
        }
    }

	// Restore purchases previously made by this customer. Some platforms automatically restore purchases.
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
        // If Purchasing has not yet been set up ...
        if (m_StoreController == null) {
            LoggingUtils.Log ("GCStoreManager RestorePurchases: FAIL. Not initialized.");

            // ... try to create unity IAP Instance
            this.InitializePurchasing();
            return;
        }

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.OSXPlayer) {
			LoggingUtils.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			_processingPayment = true;
            // Restored products arrive through ProcessPurchase, so they are applied by the same
            // code as new purchases.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                LoggingUtils.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
		} 
		// Otherwise ...
		else {
			LoggingUtils.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	// This is called when a purchase completes.
	// May be called at any time after OnInitialized().
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// Remove the App Store Package so we are left with Product Identifier
		// ex -- <skuBaseString>remove_ads -> remove_ads
		string productIdWithoutBaseString = args.purchasedProduct.definition.id.Replace(StoreInventory.skuBaseString, string.Empty);
        // An id that is not an ItemCategory name throws here, before the unrecognized-product
        // branch can run.
        ItemCategory productItemCategoryParsed = (ItemCategory) Enum.Parse(typeof(ItemCategory), productIdWithoutBaseString);

        // If the incoming Product Identifier is recognized ...
        if (_storeInventory.ContainsKey (productItemCategoryParsed)) { 									// ... if it was a legit IAP ...
				StoreItem purchasedStoreItem = _storeInventory[productItemCategoryParsed];

                // The product itself and every category in comprisesOf are marked purchased. Then
                // any shiny-thing bonus is added and the state is saved.
                GameStateManager.instance.data.itemPurchased(productItemCategoryParsed);

                List<ItemCategory> comprisesOf = purchasedStoreItem.comprisesOf;
                foreach (var item in comprisesOf) {
                    GameStateManager.instance.data.itemPurchased(item);
                        
                }
                GameStateManager.instance.bumpShinyThingsAfterPurchase(productItemCategoryParsed);
                GameStateManager.instance.saveGameState();
        }
        // Otherwise ...
        else {
            LoggingUtils.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        _processingPayment = false;
        // Complete is returned even for unrecognized products, so the store finishes the
        // transaction and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

	public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, UnityEngine.Purchasing.PurchaseFailureReason failureReason)
	{
		LoggingUtils.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
    
	/// <summary>
	/// Returns a StoreItem instance for the given key (ex - remove_ads)
	/// </summary>
    public StoreItem getStoreItem(ItemCategory key) {
		// Throws KeyNotFoundException for a category that is not in the inventory.
		return _storeInventory[key];
	}

	public void restoreTransactions() {

	}

}
