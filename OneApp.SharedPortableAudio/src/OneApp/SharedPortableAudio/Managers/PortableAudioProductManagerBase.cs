using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Debugging;

namespace OneApp.SharedPortableAudio.Managers
{
    /// <summary>
    /// Base class for BLE portable managers.
    /// </summary>
    public abstract class PortableAudioProductManagerBase : PortableProductManagerBase<IBlePortableAudioProduct>, IPortableProductManager, IDisposable
    {
        private readonly ILogger _logger;

        protected PortableAudioProductManagerBase()
        {
            _logger = LoggerFactory.CreateLogger(GetType().Name);
        }

        /// <summary>
        /// Raised when the manager is finished initializing.
        /// </summary>
        public event EventHandler InitializationCompleted;

        /// <summary>
        /// Returns true, if the manager has been initialized.
        /// </summary>
        public bool IsLoaded => PortableProduct != null;

        /// <summary>
        /// Gets the legacy base product, if loaded.
        /// </summary>
        protected IBlePortableAudioProduct PortableProduct => RalvinexBleProduct;

        /// <summary>
        /// This is called when the manager is initializing.
        /// Use this to set up the manager.
        /// </summary>
        protected abstract Task InitAsync();

        /// <summary>
        /// Initializes the product manager with a <see cref="IBlePortableAudioProduct"/>.
        /// </summary>
        /// <param name="product">The product to use.</param>
        public async Task LegacyLoadWithProductAsync(IBlePortableAudioProduct product)
        {
            _logger.Debug(
                () => "Loading product: " +
                $"bleName={((IFoundProduct)product)?.BLEName}, " +
                $"serial={((IFoundProduct)product)?.Serial}");

            if (StaticBuildTypeManager.CurrentBuildType == BuildTypes.Dev && product == null)
            {
                DebuggingTools.LogStackTrace_WhoCalledMe();
            }

            // State from any previous product is cleared before the new one is stored, so a reload
            // or a null product always starts from an empty manager.
            CleanUp();
            // The product is stored even when it is null or disconnected, so IsLoaded reflects
            // whatever was passed in last.
            RalvinexBleProduct = product;
            // The first connection check gates both InitAsync and the InitializationCompleted
            // event; a product that is null or disconnected here gets neither.
            if (product?.IsBleConnected == true)
            {
                await InitAsync();
                // The event is passed null arguments and fires before OnLoad, so handlers must not
                // expect loaded state.
                InitializationCompleted?.Invoke(this, null);
                // Connection is checked again because it can drop while InitAsync is awaited;
                // OnLoad then runs only if the product is still connected after setup.
                if (product?.IsBleConnected == true)
                {
                    OnLoad();
                }
                else
                {
                    _logger.Debug(() => $"Won't load manager, since the product is not connected anymore");
                }
            }
            else
            {
                _logger.Debug(() => $"Won't init manager, since the product is not connected anymore");
            }
        }

        /// <summary>
        /// Disposes the product manager.
        /// </summary>
        public void Dispose()
        {
            // Subclass cleanup runs before the shared CleanUp, while the product reference is
            // still set.
            OnDispose();
            CleanUp();
        }

        /// <summary>
        /// This is called when the manager is disposing.
        /// Use this to clean up when the manager is disposed.
        /// </summary>
        protected virtual void OnDispose()
        {
        }
    }
}
