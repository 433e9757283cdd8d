// Stand-in for Unity's in-app purchasing SDK: products come from the builder, and a purchase is declined unless a test sets UnityPurchasing.paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		// Only a test sets this; then InitiatePurchase completes through ProcessPurchase.
		public static bool paid;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// Calls OnInitialized at once, inside Initialize, and never calls OnInitializeFailed;
			// Unity IAP reports the outcome to the listener later, after the store has answered.
			listener.OnInitialized(new StoreController(listener, builder.products), new ExtensionProvider());
		}
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public void AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product(id));
		}
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.Find(product => product.definition.id == id);
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		/// <summary>
		/// Always true here, whereas in Unity IAP it reflects what the store reported for the
		/// product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }

		internal Product(string id)
		{
			definition = new ProductDefinition(id);
		}
	}

	public class ProductDefinition
	{
		public string id { get; private set; }

		internal ProductDefinition(string id)
		{
			this.id = id;
		}
	}

	public enum ProductType { Consumable, NonConsumable }

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public enum PurchaseProcessingResult { Complete }

	public enum InitializationFailureReason { }

	public enum PurchaseFailureReason { PaymentDeclined }

	/// <summary>
	/// Holds the builder's products and the listener that Initialize was given.
	/// </summary>
	internal class StoreController : IStoreController
	{
		private readonly IStoreListener listener;
		public ProductCollection products { get; private set; }

		public StoreController(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		public void InitiatePurchase(Product product)
		{
			if (UnityPurchasing.paid)
			{
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
			else
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}

	internal class ExtensionProvider : IExtensionProvider, IAppleExtensions
	{
		public T GetExtension<T>() where T : IStoreExtension
		{
			return (T)(IStoreExtension)this;
		}

		// Nothing was bought before, so restoring finds nothing and succeeds.
		public void RestoreTransactions(Action<bool> callback)
		{
			callback(true);
		}
	}
}
