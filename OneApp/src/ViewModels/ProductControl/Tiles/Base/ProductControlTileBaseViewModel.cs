/*
 * Common view-model for product control tiles. It resolves app managers and services from the
 * service locator, and starts an asynchronous check that may hide the tile. It also ties the tile
 * to its product's reachability. OnLoad marks the tile loaded, subscribes to reachability changes
 * and applies the current state at once. OnUnload removes that subscription and dismisses any
 * active sheet, so the two are meant to be called in pairs, or handlers accumulate. Reachability
 * changes route to overridable online and offline hooks, which by default enable or disable the
 * tile.
 */
using System.Windows.Input;
using Microsoft.Maui.Graphics;
using OneApp.Application.Providers.Connectivity;
using OneApp.Application.Services;
using OneApp.Controllers;
using OneApp.Core.Abstracts;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Utilities.Attributes.DependencyInjection;
using OneApp.Utilities.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Core.Events;
using OneApp.Utilities.Threading;

namespace OneApp.ViewModels.ProductControl.Tiles.Base
{
    public class ProductControlTileBaseViewModel : ControlViewModelBase, IProductControlLifeCycle
    {
        #region private members
        private readonly IAppManagers _appManagers;
        private readonly IAppServices _appServices;
        /// <summary>
        /// These Lazy wrappers defer creating their services until the matching protected property
        /// is first read.
        /// </summary>
        private readonly Lazy<IProductSetupInitializer> _setupInitializer;
        private readonly Lazy<ITinyMessengerHub> _messengerHub;
        private readonly Lazy<ISheetManager> _sheetManager;
        private readonly Lazy<IContextMenuManager> _contextMenuManager;
        private bool _isLoaded;
        private bool _isInitialized;
        private IProduct? _product;
        private readonly int _columns = 1;
        #endregion

        #region constructor

        public ProductControlTileBaseViewModel(IProduct? product, int column)
        {
            _product = product;
            _columns = column;
            _appManagers = ServiceHelper.GetService<IAppManagers>();
            _sheetManager = ServiceHelper.GetService<Lazy<ISheetManager>>();
            _contextMenuManager = ServiceHelper.GetService<Lazy<IContextMenuManager>>();
            _appServices = ServiceHelper.GetService<IAppServices>();
            _setupInitializer = ServiceHelper.GetService<Lazy<IProductSetupInitializer>>();
            _messengerHub = ServiceHelper.GetService<Lazy<ITinyMessengerHub>>();
            // This runs during construction, so an override of OnCheckIfShouldLoad starts before
            // any derived constructor body has run and cannot rely on fields set there before its
            // first await.
            BackgroundTask.RunNonBlocking(StartCheckIfShouldLoadAsync(), true);
        }

        #endregion

        #region public members

        public bool IsInitialized => _isInitialized;
        public ProductControlMessageController? MessageController { get; set; }

        public virtual bool LongPressEnabled => true;
        public ICommand? OnContentLoaded { get; set; }
        public ICommand? OnReachableChangedCommand { get; set; }

        public int Columns => _columns;

        public bool IsLoaded
        {
            get => _isLoaded;
            set
            {
                // OnContentLoaded executes only on the change from false to true and only if
                // CanExecute allows it; setting true again does nothing.
                if (Set(ref _isLoaded, value))
                {
                    if (value)
                    {
                        if(OnContentLoaded?.CanExecute(null) == true)
                        {
                            OnContentLoaded.Execute(null);
                        }
                    }
                }
            }
        }

        public bool ProductReachable => Product.IsReachable;
        
        #endregion

        #region protected members

        protected IAppManagers AppManagers => _appManagers;
        protected IAppServices AppServices => _appServices;
        protected IProductSetupInitializer SetupInitializer => _setupInitializer.Value;
        protected ITinyMessengerHub MessengerHub => _messengerHub.Value;
        protected ISheetManager SheetManager => _sheetManager.Value;
        protected IContextMenuManager ContextMenuManager => _contextMenuManager.Value;

        /// <summary>
        /// Null-forgiving: a tile built with a null product fails on first use of Product,
        /// including in OnLoad and ProductReachable.
        /// </summary>
        protected IProduct Product => _product!;
        #endregion

        #region public methods

        public void Initialize()
        {
            // The flag is set before the hook, so IsInitialized is true even when an override of
            // OnInitialize does not call base.
            _isInitialized = true;
            OnInitialize();
        }

        public virtual Task<bool> OnCheckIfShouldLoad()
        {
            return Task.FromResult(true);
        }


        public virtual void OnInitialize()
        {
            _isInitialized = true;
        }

        public virtual void OnLoad()
        {
            IsLoaded = true;
            Product.IsReachableChanged += ProductReachableChanged;
            // Calling the handler directly makes the tile reflect the current reachability without
            // waiting for the event to fire.
            ProductReachableChanged(this, new ProductEventArgs(Product));
        }

        public virtual void OnUnload()
        {
            Product.IsReachableChanged -= ProductReachableChanged;
            // The dismissal runs in the background; OnUnload returns without waiting for it.
            BackgroundTask.RunNonBlocking(_sheetManager.Value.DismissActiveSheetAsync(), true);
        }

        public virtual void OnTilePressed(Rect? originBounds = null)
        {
        }

        public virtual void OnTilePressedWhenDisabled()
        {
        }

        public virtual void OnTileLongPressed()
        {
        }

        public virtual void OnProductChangedToOffline()
        {
            IsEnabled = false;
        }

        public virtual void OnProductChangedToOnline()
        {
            IsEnabled = true;

        }

        /// <summary>
        /// The state-specific hook runs first, then the shared command, and ProductReachable is
        /// announced last so listeners see IsEnabled already updated.
        /// </summary>
        protected void ProductReachableChanged(object? sender, ProductEventArgs e)
        {
            if (ProductReachable)
            {
                OnProductChangedToOnline();
                OnReachableChangedCommand?.TryExecute();
            }
            else
            {
                OnProductChangedToOffline();
                OnReachableChangedCommand?.TryExecute();
            }
            RaisePropertyChanged(nameof(ProductReachable));
        }
        private async Task StartCheckIfShouldLoadAsync()
        {
            var shouldLoad = await OnCheckIfShouldLoad();

            if (!shouldLoad)
            {
                // This only hides the tile: a true result leaves IsVisible as it was, and nothing
                // here shows the tile again.
                IsVisible = false;
            }
        }

        #endregion
    }
}
