/*
 * Connects the game to Unity IAP. It registers the products listed in purchaseProducts with the
 * store, starts purchases by product id, and on a completed purchase grants soft money, hard money
 * or ad removal through the main menu presenter. The static store controller and extension
 * provider are set only in OnInitialized, so price lookup, buying and restoring work only after
 * the asynchronous initialization started from Start has succeeded. Each product's refName, the
 * enum name as text, serves as the store id both at registration and when a purchase comes back.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.Purchasing;

public class InAppManager : MonoBehaviour, IStoreListener
{
    #region IAP SETTINGS

    public enum PurchaseItemGameType
    {
        sMoney,
        hMoney,
        pNoAds,
        startPackage
    }

    /// <summary>
    /// The enum names double as store product ids through PurchaseDataContainer.refName.
    /// </summary>
    public enum Products
    {
        none,
        error,
        //smoney
        smoney_10k,
        smoney_50k,
        smoney_100k,
        //hmoney
        hmoney_10,
        hmoney_50,
        hmoney_100,
        //start package
        start_package,
        start_package_sale70,

        no_ads,
    }

    /// <summary>
    /// Maps a store product to what it grants in game, how much, and the store product type.
    /// </summary>
    public class PurchaseDataContainer
    {
        public Products product;
        public PurchaseItemGameType pItem;
        public int pAmount;
        public ProductType kProductType;
        
        public PurchaseDataContainer(Products _product,PurchaseItemGameType _pItem, int _pAmount, ProductType _kProductType)
        {
            product = _product;
            pItem = _pItem;
            pAmount = _pAmount;
            kProductType = _kProductType;
        }

        /// <summary>
        /// The enum value's name, used as the store id.
        /// </summary>
        public string refName { get { return product.ToString(); } }
    }

    #endregion

    /// <summary>
    /// Static, so the connection outlives this component and Start skips re-initializing once it is
    /// set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    private const string kProductIDConsumable = "consumable";
    private const string kProductIDNonConsumable = "nonconsumable";
    private const string kProductIDSubscription = "subscription";

	/// <summary>
	/// Resolved on each access through the main menu view's singleton.
	/// </summary>
	private IMainMenuPresenter presenter { get { return MainMenuView.instance.presenter; } }

	void Start()
	{
		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
	}

    #region PURCHASE CONTAINERS SETTINGS
    
	/// <summary>
	/// Only products in this array are registered with the store and can be resolved back when a
	/// purchase completes; the start package values of Products have no entry here.
	/// </summary>
	public static PurchaseDataContainer[] purchaseProducts = new PurchaseDataContainer[]
	{
		//soft money
		new PurchaseDataContainer(Products.smoney_10k,PurchaseItemGameType.sMoney,10000, ProductType.Consumable),
		new PurchaseDataContainer(Products.smoney_50k,PurchaseItemGameType.sMoney,50000, ProductType.Consumable),
		new PurchaseDataContainer(Products.smoney_100k,PurchaseItemGameType.sMoney,100000, ProductType.Consumable),
		//hard money
		new PurchaseDataContainer(Products.hmoney_10,PurchaseItemGameType.hMoney,10, ProductType.Consumable),
		new PurchaseDataContainer(Products.hmoney_50,PurchaseItemGameType.hMoney,50, ProductType.Consumable),
		new PurchaseDataContainer(Products.hmoney_100,PurchaseItemGameType.hMoney,100, ProductType.Consumable),

		new PurchaseDataContainer(Products.no_ads,PurchaseItemGameType.pNoAds,1, ProductType.Subscription),
	};


	/// <summary>
	/// Returns null when no entry matches, since indexing the empty array throws and the catch
	/// swallows it.
	/// </summary>
	public PurchaseDataContainer GetContainerByProduct(Products _product)
	{
		try 
		{
			return purchaseProducts.Where(x => x.product == _product).ToArray()[0];
		}
		catch 
		{
			return null;
		}
	}

	/// <summary>
	/// Matches the id exactly and case-sensitively, returning null when nothing matches.
	/// </summary>
	public PurchaseDataContainer GetContainerByRefNAme(string _refName)
	{
		try 
		{
			return purchaseProducts.Where(x => 
				string.Equals(_refName, x.refName, System.StringComparison.Ordinal)).ToArray()[0];
		}
		catch 
		{
			return null;
		}
	}
    #endregion


    public string GetLocalizedPriceById(Products _product)
    {
        return GetLocalizedPriceById(GetContainerByProduct(_product).refName);
    }

    /// <summary>
    /// Any exception during lookup, such as an uninitialized controller or an unknown id, ends in
    /// the localized "not available" label instead of a price.
    /// </summary>
    public string GetLocalizedPriceById(string id)
    {
        string price;
        try
        {
            price = m_StoreController.products.WithID(id).metadata.localizedPriceString;
        }
        catch
        {
            price = null;
        }

        if (price == null)
            price = GetLocalizedLabel.getLabel("buyMarketNonAvailable");

        return price;
    }

    /// <summary>
    /// Registers every container under its refName and product type, then starts asynchronous
    /// initialization. The result arrives in OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
            return;

        Debug.Log("Initializing InApp", true);
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach(PurchaseDataContainer _p in purchaseProducts)
        {
            builder.AddProduct(_p.refName, _p.kProductType);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    #region BUY BLOCK

    /// <summary>
    /// These three pass literal ids to the same buy path, which only logs a failure when the store
    /// has no available product under that id.
    /// </summary>
    public void BuyConsumable()
    {
        BuyProductID(kProductIDConsumable);
    }


    public void BuyNonConsumable()
    {
        BuyProductID(kProductIDNonConsumable);
    }

    public void BuySubscription()
    {
        BuyProductID(kProductIDSubscription);
    }

    /// <summary>
    /// If the marker has no container, the null lookup makes the refName access throw, and the
    /// catch logs the marker.
    /// </summary>
    public void BuyProductID(Products _productMarker)
    {
        try
        {
            //buy the product using its general identifier. Expect a response either 
            //through ProcessPurchase or OnPurchaseFailed asynchronously.
            BuyProductID(GetContainerByProduct(_productMarker).refName);
        }
        catch
        {
            Debug.LogError("No such marker " + _productMarker.ToString());
        }
    }

    /// <summary>
    /// All string-id purchases go through the store path.
    /// </summary>
    public void BuyProductID(string productId)
    {
        BuyProductIDRelease(productId);
    }

    /// <summary>
    /// Grants the product directly, as if the store had confirmed it, without contacting the store.
    /// </summary>
    private void BuyProductIDDebug(string productId)
    {
        ProcessPurchaseFinish(productId);
    }

    /// <summary>
    /// Only logs and returns when the store is not ready or the product is unavailable; no callback
    /// follows in those cases.
    /// </summary>
    public void BuyProductIDRelease(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
			Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    #endregion

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
			Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
			Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result +
                    ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    //  
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
		Debug.Log("OnInitialized: PASS", true);

        // Both must be set before IsInitialized reports true.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:\n" + error, true);
	}

    /// <summary>
    /// The store calls this for each completed or restored transaction, passing the store product
    /// id.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        return ProcessPurchaseFinish(args.purchasedProduct.definition.id);
    }

    /// <summary>
    /// Looks up the container by store id and grants its amount through the presenter. A container
    /// of a type without a case is logged and completed with nothing granted.
    /// </summary>
    PurchaseProcessingResult ProcessPurchaseFinish(string _productID)
    {
        PurchaseDataContainer pContainer = GetContainerByRefNAme(_productID);
        int amount = pContainer.pAmount;
        
        switch(pContainer.pItem)
        {
            case PurchaseItemGameType.hMoney:
                presenter.AddHardMoney(pContainer.pAmount);
                break;
            case PurchaseItemGameType.sMoney:
                presenter.AddSoftMoney(pContainer.pAmount);
                break;
            case PurchaseItemGameType.pNoAds:
                presenter.adRemoved();
                break;
        }
        ApplicationMetrica.localLogInstance.Invoke("buy product|"+_productID);
		Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", _productID), true);

        // Complete tells the store the transaction is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }
	
	/// <summary>
	/// Always shows the localized error message; the details are logged only when a product is
	/// given.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
		OnScreenMessager.InfoMessage (Localization.value("purchase_error", string.Empty), ()=>{});
		if(product!=null)
			Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason), true);
    }
}
