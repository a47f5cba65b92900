/*
 * Base for a page controller tied to one product at a time. It links the page's load and unload
 * and the product's reachability events to abstract load and unload hooks. SupplyWithProduct swaps
 * products by tearing down the old one before setting up the new one. PageLoad and PageUnload run
 * the same subscribe-and-load or unsubscribe-and-unload steps for the page itself. Derived classes
 * implement OnLoadOnlineProduct, which runs only while the product is connected, and
 * OnUnloadProduct, and may override DetermineStateOfProduct, which is re-run after each change.
 */
using OneApp.Core.Events;
using OneApp.Core.Interfaces;

namespace OneApp.Controllers
{
    public abstract class PageAndProductRalvinexControlBase
    {
        protected IProduct CurrentProduct { get; private set; }
        /// <summary>
        /// A null product counts as not connected.
        /// </summary>
        protected bool IsProductConnected => CurrentProduct?.IsConnected is true;

        /// <summary>
        /// Teardown runs before the new product is stored, so the old product's handler is removed
        /// and OnUnloadProduct still sees the old product as CurrentProduct.
        /// </summary>
        public virtual void SupplyWithProduct(IProduct product)
        {
            CleanUpExistingProductIfAny();
            PrepareNewProduct(product);
        }

        public void PageLoad()
        {
            SubscribeForConnectionChanges();
            LoadProductIfOnline();
            DetermineStateOfProduct();
            OnPageLoad();
        }
        public void PageUnload()
        {
            UnsubscribeForConnectionChanges();
            // OnUnloadProduct is called even with no product or one that never loaded, so
            // overrides must cope with that.
            UnloadProduct();
            OnPageUnload();
        }

        protected abstract void OnLoadOnlineProduct();
        protected abstract void OnUnloadProduct();
        protected virtual void OnPageLoad()
        {
        }

        protected virtual void OnPageUnload()
        {
        }
        protected virtual void PreNewProduct()
        {
        }
        protected virtual void PostNewProduct()
        {
        }
        protected virtual void DetermineStateOfProduct()
        {
        }
        
        private void PrepareNewProduct(IProduct newProduct)
        {
            // PreNewProduct runs while CurrentProduct still holds the previous, already unloaded
            // product; PostNewProduct sees the new one, which may be null.
            PreNewProduct();

            CurrentProduct = newProduct;

            PostNewProduct();
            DetermineStateOfProduct();

            if (newProduct is not null)
            {
                SubscribeForConnectionChanges();
                LoadProductIfOnline();
            }
        }

        private void CleanUpExistingProductIfAny()
        {
            if (CurrentProduct is not null)
            {
                UnsubscribeForConnectionChanges();
                UnloadProduct();
                DetermineStateOfProduct();
            }
        }

        private void SubscribeForConnectionChanges()
        {
            if (CurrentProduct is not null)
            {
                // Removing first keeps a single handler, since both PageLoad and SupplyWithProduct
                // subscribe to the same product.
                CurrentProduct.IsReachableChanged -= OnIsReachableChanged;
                CurrentProduct.IsReachableChanged += OnIsReachableChanged;
            }
        }

        private void UnsubscribeForConnectionChanges()
        {
            if (CurrentProduct is not null)
            {
                CurrentProduct.IsReachableChanged -= OnIsReachableChanged;
            }
        }

        private void OnIsReachableChanged(object sender, ProductEventArgs e)
        {
            // Online or offline is decided from the product's IsConnected, not from the event
            // arguments.
            if (CurrentProduct?.IsConnected is true)
            {
                ProductBecameOnline();
            }
            else
            {
                ProductBecameOffline();
            }
        }
        private void ProductBecameOnline()
        {
            LoadProductIfOnline();
            DetermineStateOfProduct();
        }
        private void ProductBecameOffline()
        {
            UnloadProduct();
            DetermineStateOfProduct();
        }
        private void LoadProductIfOnline()
        {
            if (IsProductConnected)
            {
                OnLoadOnlineProduct();
            }
        }
        private void UnloadProduct()
        {
            OnUnloadProduct();
        }
    }
}
