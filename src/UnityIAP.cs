/*
 * Connects the card shop to Unity IAP for two products, a consumable credit pack and a
 * non-consumable unlock. Start initializes the store once, keeping controller and extensions in
 * static fields that later instances reuse. CardObject.PurchaseIAP requests are mapped to product
 * IDs and started only after initialization and while the product is purchasable. ProcessPurchase
 * grants ten credits through AddCredit or unlocks the first moneyball item via
 * SaveObject.UnlockObject, raising PurchaseComplete either way, while failures go out through
 * PurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnityIAP : MonoBehaviour, IStoreListener
{
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	private static string kProductID10Credits = "com.torvotro.hardwoodrivals.10credits";
	private static string kProductIDMoneyball = "com.torvotro.hardwoodrivals.moneyball";

	public CardObject moneyball;

	public delegate void IAPResult (string result);
	public static event IAPResult PurchaseComplete;
	public static event IAPResult PurchaseFailed;

	public delegate void ItemUnlocked (string parentName);
	public static event ItemUnlocked itemUnlocked;

	public delegate void ConsumableIAP (int amount);
	public static event ConsumableIAP AddCredit;

	private void OnEnable ()
	{
		CardObject.PurchaseIAP += BuyProduct;
	}

	private void OnDisable ()
	{
		CardObject.PurchaseIAP -= BuyProduct;
	}

	// Use this for initialization
	private void Start ()
	{
		if (m_StoreController == null) {
			InitializePurchasing ();
		}
	}
		
	public void InitializePurchasing ()
	{
		if (IsInitialized ()) {
			return;
		}
			
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(kProductID10Credits, ProductType.Consumable);
		builder.AddProduct(kProductIDMoneyball, ProductType.NonConsumable);

		UnityPurchasing.Initialize (this, builder);
	}

	/// <summary>
	/// Both static references are set together in OnInitialized; until then, purchase and restore
	/// requests are ignored.
	/// </summary>
	private bool IsInitialized ()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyProduct (string product)
	{
		if (product == "MONEYBALL") {
			BuyProductID (kProductIDMoneyball);
		}

		else if (product == "10CREDITS") {
			BuyProductID(kProductID10Credits);
		}
	}

	private void BuyProductID (string productId)
	{
		if (IsInitialized ())
		{
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				m_StoreController.InitiatePurchase(product);
			}
		}
	}

	public void RestorePurchases ()
	{
		if (!IsInitialized()) {
			return;
		}

		// Restoring is requested only on iOS and macOS players, and the callback sets
		// purchasesRestored whatever the result.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			apple.RestoreTransactions((result) => {

				if(!PlayerPrefs.HasKey("purchasesRestored")) {
					PlayerPrefs.SetInt("purchasesRestored", 1);
				}
			});
		}
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
	}

	/// <summary>
	/// Returning Complete tells Unity IAP the purchase is fully handled, so it is not delivered
	/// again; an unknown ID is also marked complete, with nothing granted.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{

		if (String.Equals (args.purchasedProduct.definition.id, kProductID10Credits, StringComparison.Ordinal)) {
			Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			AddCredit (10);
			PurchaseComplete("10CREDITS");
		} 

		else if (String.Equals (args.purchasedProduct.definition.id, kProductIDMoneyball, StringComparison.Ordinal)) {
			moneyball.itemsToUnlock[0].GetComponent<SaveObject>().UnlockObject();
			// Reports the unlocked item's parent name to itemUnlocked subscribers before
			// PurchaseComplete fires.
			itemUnlocked(moneyball.itemsToUnlock[0].transform.parent.name);

			PurchaseComplete("MONEYBALL");
		}

		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		PurchaseFailed(failureReason.ToString());
	}
}
