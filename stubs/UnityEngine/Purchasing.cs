// Stands in for Unity IAP (UnityEngine.Purchasing): initializes with the products it is given; every purchase answers unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum PurchaseProcessingResult { Complete }

	public enum PurchaseFailureReason { PaymentDeclined }

	public enum InitializationFailureReason { }

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args);
		void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T> ();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions (Action<bool> callback);
	}

	public class ProductDefinition
	{
		public readonly string id;

		public ProductDefinition (string id) { this.id = id; }

		public string storeSpecificId { get { return id; } }
	}

	public class Product
	{
		public readonly ProductDefinition definition;

		public Product (ProductDefinition definition) { this.definition = definition; }

		/// <summary>
		/// Always true in this stub; in Unity IAP it depends on whether the store returned the
		/// product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
	}

	public class PurchaseEventArgs
	{
		public readonly Product purchasedProduct;

		public PurchaseEventArgs (Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public class ProductCollection
	{
		readonly List<Product> all;

		internal ProductCollection (List<Product> all) { this.all = all; }

		public Product WithID (string id) { return all.Find (p => p.definition.id == id); }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance () { return new StandardPurchasingModule (); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product> ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule module) { return new ConfigurationBuilder (); }

		public ConfigurationBuilder AddProduct (string id, ProductType type)
		{
			products.Add (new Product (new ProductDefinition (id)));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store (listener, new ProductCollection (builder.products));
			// The listener is initialized at once inside Initialize, whereas Unity IAP answers
			// later.
			listener.OnInitialized (store, store);
		}
	}

	class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;

		public ProductCollection products { get; }

		public Store (IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		/// <summary>
		/// Every purchase fails at once with PaymentDeclined, where Unity IAP would open the
		/// store's payment flow.
		/// </summary>
		public void InitiatePurchase (Product product)
		{
			Debug.Log ("Store: " + product.definition.id + " not paid");
			listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T> () { return (T)(object)this; }

		public void RestoreTransactions (Action<bool> callback) { callback (true); }
	}
}

namespace UnityEngine.Purchasing.Security
{
	// The game imports this namespace but uses none of it.
	internal static class Imported { }
}
