using System.Threading.Tasks;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Ble;
using Plugin.BLE.Abstractions;

namespace OneApp.SharedPortableAudio.Managers
{
    /// <summary>
    /// All tasks that have to do with controlling a product and all information in a product is in the managers. 
    /// Managers classes must not have a maximum knowledge of any other manager and this 
    /// class is partly a container for managers that need a manager. One manager must never need another manager. That's why PortableProducts exists
    /// </summary>
    public abstract class PortableProductManagerBase<TBleProduct> where TBleProduct : IBleProduct
    {
        private readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PortableProductManagerBase<TBleProduct>));

        public bool HasBeenInitialized { get; private set; }
        public bool HasBeenCleanedUp { get; private set; }
        protected TBleProduct? RalvinexBleProduct { get; set; }

        /// <summary>
        /// What to do if the ble device has disconnected
        /// </summary>
        public void LostConnection()
        {
            // CleanUp runs while the old product is still set, so overrides can reach it to remove
            // listeners before it is cleared.
            CleanUp();
            RalvinexBleProduct = default;
            HasBeenInitialized = false;
            HasBeenCleanedUp = true;
        }

        /// <summary>
        /// New ble product.
        /// </summary>
        public void SupplyManagersWithBleProduct(TBleProduct? ralvinexBleProduct)
        {
            // A null or disconnected product is only logged. It is still stored and OnLoad still
            // runs.
            if (ralvinexBleProduct?.Device?.State != DeviceState.Connected)
            {
                _logger.Error($"Device is not connected, therefore we do not initialize anything; state={ralvinexBleProduct?.Device?.State}");
            }

            // The previous product is cleaned up before the new one replaces it and OnLoad sees
            // it.
            CleanUp();
            RalvinexBleProduct = ralvinexBleProduct;
            OnLoad();
        }


        /// <summary>
        /// Initiating must happen after loading
        /// </summary>
        public async Task InitializeAsync()
        {
            await OnInitializedAsync();
            // The flags change only after OnInitializedAsync completes. If it throws, they keep
            // their earlier values.
            HasBeenCleanedUp = false;
            HasBeenInitialized = true;
        }

        /// <summary>
        /// Override this method so that all cleanup happens i.e. remove listeners etc.
        /// </summary>
        protected virtual void CleanUp()
        {
        }

        /// <summary>
        /// When a new product becomes the current portable product, a new RalvinexProduct has been supplied. The subclasses should implement
        /// whatever happens then
        /// </summary>
        protected virtual void OnLoad()
        {
        }

        protected virtual Task OnInitializedAsync()
        {
            return Task.CompletedTask;
        }
    }
}
