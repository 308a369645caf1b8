/*
 * Wraps Unity IAP so the game can register a fixed list of store products, connect to the store
 * and buy items with callbacks. Initialize must run once before Connect, because Connect builds
 * the store configuration from the registered IDs. The store answers Connect through OnInitialized
 * or OnInitializeFailed, and only a successful answer fills the controller and the Products table
 * that BuyProduct needs. Purchase results come back through ProcessPurchase or OnPurchaseFailed,
 * which run the callbacks stored by BuyProduct and then reset them to no-ops.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine;

namespace Allanex.Service
{
    public class IAPSystem : IStoreListener
    {
        public bool IsConnected { get; private set; }
        /// <summary>
        /// Set only between Connect and the store's reply, so a second Connect made during that
        /// time is ignored instead of starting another initialization.
        /// </summary>
        public bool IsConnectingInProgress { get; private set; }
        /// <summary>
        /// Stays null until OnInitialized, so BuyProduct can only run after a successful connect.
        /// </summary>
        public Dictionary<string, IAPProduct> Products { get; private set; }

        private IStoreController controller;
        /// <summary>
        /// Keyed by store product ID; each value gives the ID used on each store platform.
        /// </summary>
        private Dictionary<string, IDs> registerProducts;

        /// <summary>
        /// These start as no-ops and are reset to no-ops after every result, so the store callbacks
        /// can call them without null checks.
        /// </summary>
        private System.Action<bool> onIAPBuyFinish = (b) => { };
        private System.Action onIAPCancel = ()=> { };
        /// <summary>
        /// Non-null only from Initialize until the first BuyProduct or delivered purchase; a
        /// purchase arriving in that window is handed here as a recovered purchase.
        /// </summary>
        private System.Action<string> onRecoveryIAP;

        private bool isAlreadyInitialize = false;

        public void Initialize(System.Action<string> onRecoveryIAP)
        {
            // Makes repeated calls harmless; the recovery callback from a later call is dropped
            // too.
            if (isAlreadyInitialize) return;

            this.onRecoveryIAP = onRecoveryIAP;

            List<string> productsName = new List<string>() {// 캔디
                                                             "com.wbw.candy.price2000",
                                                             "com.wbw.candy.price5000",
                                                             "com.wbw.candy.price10000",
                                                             "com.wbw.candy.price30000",
                                                             "com.wbw.candy.price50000",
                                                             "com.wbw.candy.price100000",
                                                             // 원타임
                                                             "com.wbw.pack.onetime.first.price5000",
                                                             "com.wbw.pack.onetime.first.price10000",
                                                             "com.wbw.pack.onetime.first.price30000",
                                                             "com.wbw.pack.onetime.first.price50000",
                                                             "com.wbw.onetime.growup.price10000",
                                                             "com.wbw.onetime.growup.price30000",
                                                             "com.wbw.onetime.growup.price60000",
                                                             "com.wbw.onetime.growup.price100000",
                                                             "com.wbw.onetime.growup.price300000"
            };

            this.registerProducts = new Dictionary<string, IDs>();
            for (int i = 0; i < productsName.Count; i++)
            {
                var ID = productsName[i];

                // Both stores use the same ID string, so one product ID works on Android and iOS.
                this.registerProducts.Add(ID, new IDs()
                {
                    { ID, "GooglePlay" },
                    { ID, "AppleAppStore" }
                });
            }

            isAlreadyInitialize = true;
        }

        public void Connect()
        {
            if (this.IsConnectingInProgress) 
			{
				return;
			}

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Initialize must have run first, or registerProducts is still null here.
            foreach (KeyValuePair<string, IDs> item in this.registerProducts)
            {
                // Every product is registered as consumable, so the store lets it be bought again.
                builder.AddProduct(item.Key, UnityEngine.Purchasing.ProductType.Consumable, item.Value);
            }

            this.IsConnected = false;
            this.IsConnectingInProgress = true;

            // The result arrives later through OnInitialized or OnInitializeFailed on this object.
            UnityPurchasing.Initialize(this, builder);
        }
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            this.IsConnected = true;
            this.IsConnectingInProgress = false;

            // Kept for InitiatePurchase in BuyProduct.
            this.controller = controller;

            this.makeIAPProducts();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            this.IsConnected = false;
            // Clearing both flags lets Connect be retried; the failure reason is only sorted, and
            // no case acts on it.
            this.IsConnectingInProgress = false;

            switch (error)
            {
                case InitializationFailureReason.PurchasingUnavailable: //IAP 사용 불가
                    break;
                case InitializationFailureReason.NoProductsAvailable:   //판매 제품이 없습니다
                    break;
                case InitializationFailureReason.AppNotKnown:           //알수 없는 앱
                    break;
                default:                                                //그외 알수 없는 오류
                    break;
            }
        }

        private void makeIAPProducts() 
        {
            // Rebuilt on each successful connect; Add throws if two store products share an Id.
            this.Products = new Dictionary<string, IAPProduct>();

            foreach (Product product in this.controller.products.all)
            {
                IAPProduct iapProduct = new IAPProduct(product);
                this.Products.Add(iapProduct.Id, iapProduct);
            }
        }  

        public void BuyProduct(string productId, System.Action<bool> onBuySuccess, System.Action onIAPCancel = null)
        {
            // An unknown ID never reaches the store and is reported as a cancel right away.
            if (!this.Products.ContainsKey(productId)) 
            {
				if (onIAPCancel != null) onIAPCancel();
				return;
			}

            this.onIAPBuyFinish = onBuySuccess;
            this.onIAPCancel = onIAPCancel ?? (() => { });

            // From the first purchase on, ProcessPurchase takes the normal buy path instead of the
            // recovery path.
            this.onRecoveryIAP = null;

            App.Instance.Analytics.SendIAPEvent(productId);

            this.controller.InitiatePurchase(productId);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            // With no purchase started since Initialize, the delivered product is passed by ID to
            // the recovery callback, which fires at most once.
            if (this.onRecoveryIAP != null)
            {
                this.onRecoveryIAP(e.purchasedProduct.definition.id);
                this.onRecoveryIAP = null;
            }
            else
            {
                this.onIAPBuyFinish(true);

                this.onIAPBuyFinish = (b) => { };
                this.onIAPCancel = () => { };
            }

            App.Instance.Analytics.SendIAPCompleteEvent(e.purchasedProduct.definition.id);

            // Complete tells the store the purchase is finished, so it is not delivered again on
            // the next launch.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product i, PurchaseFailureReason failReason)
        {
            switch (failReason)
            {
                // A user cancel runs the cancel callback; every other failure reports false to the
                // buy callback.
                case PurchaseFailureReason.UserCancelled:
                    this.onIAPCancel();

                    this.onIAPBuyFinish = (b) => { };
                    this.onIAPCancel = () => { };
                    break;

                default:
                    this.onIAPBuyFinish(false);

                    this.onIAPBuyFinish = (b) => { };
                    this.onIAPCancel = () => { };
                    break;
            }
        }
    }
}
