/*
 * Registers the promotion product with Unity IAP, reports its localized price, starts purchases
 * and handles the store's callbacks. Start asks for initialization only while the static
 * controller is unset. OnInitialized stores the controller and the extension provider, and until
 * both are set getLocalizedPrice returns NO_PRICE and BuyConsumable only logs. A purchase begins
 * with InitiatePurchase and ends in ProcessPurchase, which unlocks the promotion only when the id
 * is the promotion's.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app store (Unity IAP). It knows the first-buyer promotion; a completed purchase of it
/// unlocks the promotion (PromotionManager). The store controller is kept across scenes.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {
	public static Purchaser Instance;

	public static string PRODUCT_PROMOTION = "newbuyerpromo1";

	/// <summary>
	/// What getLocalizedPrice answers when the store has no price: PromotionManager skips its offer
	/// on it.
	/// </summary>
	const string NO_PRICE = "Nulo";

	/// <summary>
	/// These are static, so a Purchaser in a later scene finds them already set and skips
	/// initializing, while Instance still points to the newest Awake.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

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

	void InitializePurchasing()
	{
		if(IsInitialized())
			return;

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Only this one product is registered, so WithID gives null for any other id and both
		// callers treat that as no price or no purchase.
		builder.AddProduct(PRODUCT_PROMOTION, ProductType.Consumable);
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public string getLocalizedPrice(string _productId)
	{
		if(!IsInitialized())
			return NO_PRICE;

		Product product = m_StoreController.products.WithID(_productId);
		if(product == null)
			return NO_PRICE;

		return product.metadata.localizedPriceString;
	}

	public void BuyConsumable(string _productId)
	{
		if(!IsInitialized())
		{
			Debug.Log("BuyConsumable FAIL. Not initialized.");
			return;
		}

		Product product = m_StoreController.products.WithID(_productId);
		// A product the store lists but marks unavailable is refused the same way as an unknown
		// id.
		if(product != null && product.availableToPurchase)
		{
			Debug.Log("Purchasing product asychronously: " + product.definition.id);
			m_StoreController.InitiatePurchase(product);
		}
		else
		{
			Debug.Log("BuyConsumable: FAIL. Not purchasing product, either is not found or is not available for purchase");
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
		// The ordinal comparison needs the id to match exactly, case included.
		if(String.Equals(args.purchasedProduct.definition.id, PRODUCT_PROMOTION, StringComparison.Ordinal))
		{
			Debug.Log("ProcessPurchase: PASS. Product: " + args.purchasedProduct.definition.id);
			PromotionManager.Instance.unlockPromotion();
		}
		else
		{
			Debug.Log("ProcessPurchase: FAIL. Unrecognized product: " + args.purchasedProduct.definition.id);
		}
		// Every purchase, recognized or not, is reported complete to the store.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.id, failureReason));
	}
}
