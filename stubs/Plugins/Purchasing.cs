// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing stand-in that answers unpaid; initialisation works, every purchase is declined, restore finds nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition
	{
		/// <summary>
		/// Only the id is kept, while Unity IAP's ProductDefinition also carries the product type.
		/// ConfigurationBuilder here records that type but never passes it on.
		/// </summary>
		public string id { get; private set; }

		internal ProductDefinition(string id) { this.id = id; }
	}

	public class ProductMetadata
	{
		// No store to ask for a price.
		public string localizedPriceString { get { return string.Empty; } }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }
		public string receipt { get; internal set; }
		public ProductMetadata metadata { get; private set; }

		internal Product(string id)
		{
			definition = new ProductDefinition(id);
			// Every configured product is offered for sale. In Unity IAP this flag comes from what
			// the store reports for the product.
			availableToPurchase = true;
			metadata = new ProductMetadata();
		}
	}

	public class ProductCollection
	{
		internal readonly List<Product> m_Products = new List<Product>();

		public Product WithID(string id)
		{
			foreach (Product p in m_Products)
				if (p.definition.id == id) return p;
			return null;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();

		StandardPurchasingModule() { }

		public static StandardPurchasingModule Instance() { return s_Instance; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<KeyValuePair<string, ProductType>> m_Products = new List<KeyValuePair<string, ProductType>>();

		ConfigurationBuilder() { }

		/// <summary>
		/// The module argument is ignored here, while Unity IAP builds the configuration for that
		/// module's store.
		/// </summary>
		public static ConfigurationBuilder Instance(StandardPurchasingModule first) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			m_Products.RemoveAll(p => p.Key == id);
			m_Products.Add(new KeyValuePair<string, ProductType>(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Answers on the next engine frame: OnInitialized, or OnInitializeFailed(NoProductsAvailable) with no products.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStoreController controller = new StandInStoreController(listener);
			foreach (KeyValuePair<string, ProductType> p in builder.m_Products) controller.products.m_Products.Add(new Product(p.Key));
			StandInStore.Answer(() =>
			{
				if (controller.products.m_Products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				else listener.OnInitialized(controller, controller);
			});
		}
	}

	/// <summary>Host-side hook of the billing stand-in (tests only). Not part of Unity IAP.</summary>
	public static class StandInStore
	{
		static readonly List<string> s_Approved = new List<string>();

		/// <summary>The next InitiatePurchase of this product ends in ProcessPurchase instead of OnPurchaseFailed(PaymentDeclined).</summary>
		public static void ApproveNextPurchase(string productId) { s_Approved.Add(productId); }

		internal static bool TakeApproval(string productId) { return s_Approved.Remove(productId); }

		// Answers on the next engine frame; an exception in the game's listener is logged, as Unity does.
		internal static void Answer(Action answer)
		{
			StandInEngine.Post(() =>
			{
				try { answer(); }
				catch (Exception e) { Debug.LogException(e); }
			});
		}
	}

	class StandInStoreController : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener m_Listener;
		readonly ProductCollection m_Products = new ProductCollection();

		internal StandInStoreController(IStoreListener listener) { m_Listener = listener; }

		public ProductCollection products { get { return m_Products; } }

		public void InitiatePurchase(string productId)
		{
			Product product = m_Products.WithID(productId);
			if (product == null)
			{
				Debug.LogWarning("Unable to purchase unknown product with id: " + productId);
				return;
			}
			InitiatePurchase(product);
		}

		// Declined on the next frame, unless a test approved this product with StandInStore.ApproveNextPurchase.
		public void InitiatePurchase(Product product)
		{
			if (product == null)
			{
				Debug.Log("Trying to purchase null Product");
				return;
			}
			Product p = m_Products.WithID(product.definition.id) ?? product;
			bool approved = StandInStore.TakeApproval(p.definition.id);
			StandInStore.Answer(() =>
			{
				if (!approved)
				{
					m_Listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				p.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + Guid.NewGuid().ToString("N") + "\",\"Payload\":\"ThisIsFakeReceiptData\"}";
				// The returned PurchaseProcessingResult is ignored, so Pending changes nothing
				// here. In Unity IAP, Pending leaves the transaction open until it is confirmed,
				// and this controller has no way to confirm one.
				m_Listener.ProcessPurchase(new PurchaseEventArgs(p));
			});
		}

		public T GetExtension<T>()
		{
			return typeof(T) == typeof(IAppleExtensions) ? (T)(object)this : default(T);
		}

		// Nothing to restore: answers false on the next frame.
		public void RestoreTransactions(Action<bool> callback)
		{
			StandInStore.Answer(() =>
			{
				if (callback != null) callback(false);
			});
		}
	}
}
