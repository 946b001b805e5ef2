// Stand-in for Unity IAP (UnityEngine.Purchasing): initialises a frame later with the products the builder
// added, each with a plain price string. A purchase answers unpaid (OnPurchaseFailed) unless a test has set
// StandardPurchasingModule.nextPurchasePaid, which makes that one purchase paid (ProcessPurchase).
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public interface IPurchasingModule { }
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		// Test-only switch: set it in a test to make the next purchase paid. It is used up by that purchase.
		public static bool nextPurchasePaid;
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
		public string localizedTitle;
		public string localizedDescription;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase = true;
		public bool hasReceipt;
	}

	public class ProductCollection
	{
		public Product[] all;
		public Product WithID(string id) { return Array.Find(all, p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		public PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		/// <summary>
		/// The modules are ignored here, while in Unity IAP they supply the store that the products
		/// are bought from.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// The price strings the store gives the products, in the order they were added.
		public static string[] prices = { "$0.99", "$2.99", "$4.99", "$9.99" };

		internal static void Log(string message) { SdkRunner.Log("Purchasing", message); }

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Log("Initialize with " + builder.products.Count + " products");
			List<Product> list = new List<Product>();
			foreach (ProductDefinition d in builder.products) {
				string price = prices.Length == 0 ? "$0.99" : prices[Math.Min(list.Count, prices.Length - 1)];
				list.Add(new Product { definition = d, metadata = new ProductMetadata { localizedPriceString = price, localizedTitle = d.id, localizedDescription = d.id } });
			}
			SdkRunner.Later(() => {
				if (list.Count == 0) {
					Log("initialize failed: no products");
					listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
					return;
				}
				Log("initialized: " + string.Join(", ", list.ConvertAll(p => p.definition.id + " " + p.metadata.localizedPriceString)));
				Store store = new Store(listener, list.ToArray());
				listener.OnInitialized(store, store);
			});
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener, Product[] all)
			{
				this.listener = listener;
				products = new ProductCollection { all = all };
			}

			public void InitiatePurchase(Product product)
			{
				bool paid = StandardPurchasingModule.nextPurchasePaid;
				StandardPurchasingModule.nextPurchasePaid = false;
				Log("InitiatePurchase " + product.definition.id);
				SdkRunner.Later(() => {
					if (!paid) {
						Log("purchase of " + product.definition.id + " not paid");
						listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
						return;
					}
					Log("purchase of " + product.definition.id + " paid");
					product.hasReceipt = true;
					// The Complete or Pending result is only printed here, while Unity IAP keeps a
					// Pending purchase open and delivers it again until it is confirmed.
					Log("ProcessPurchase " + product.definition.id + ": " + listener.ProcessPurchase(new PurchaseEventArgs(product)));
				});
			}

			public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

			/// <summary>
			/// This always reports success with nothing restored, while on Apple stores the real
			/// call replays earlier purchases through ProcessPurchase.
			/// </summary>
			public void RestoreTransactions(Action<bool> callback)
			{
				Log("RestoreTransactions: nothing to restore");
				SdkRunner.Later(() => callback(true));
			}
		}
	}
}
