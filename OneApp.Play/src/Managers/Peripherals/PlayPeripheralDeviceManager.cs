/*
 * Exposes a portable audio product's peripheral device history in three ways: it lists remembered
 * devices with their connection state, sends an action for one device, and relays the product's
 * peripheral status events. Support depends on a capability check that also takes the product's
 * software version. Each call also requires the base product to be a Play product with a
 * peripherals property; otherwise listing returns an empty list and updating returns false. OnLoad
 * subscribes to the product's status event and CleanUp unsubscribes, so the forwarded event fires
 * only between those two calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.DeviceHistory;
using OneApp.Play.Api.Peripherals;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Logging;
using OneApp.Core.Models.Product.Peripheral;


namespace OneApp.Play.Managers.Peripherals
{
    /// <summary>
    /// Manager class that handles peripheral devices.
    /// </summary>
    public class PlayPeripheralDeviceManager : PortableAudioProductManagerBase, IPeripheralDeviceManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayPeripheralDeviceManager));
        private readonly ProductInfo _productInfo;
        private readonly ProductType _productType;

        public PlayPeripheralDeviceManager(ProductInfo productInfo, ProductType productType)
        {
            _productInfo = productInfo;
            _productType = productType;
        }

        /// <summary>
        /// Missing portable audio capabilities or a null result count as unsupported. A null
        /// _productInfo passes a null version into the check.
        /// </summary>
        public bool IsSupported => _productType.Capabilities.PortableAudioCapabilities?.SupportsDevicePeripheralsHistory(_productInfo?.ProductSoftwareVersion()) ?? false;
        private PlayPortableAudioProduct PlayProduct => PortableProduct as PlayPortableAudioProduct;
        public event EventHandler<PeripheralsData> PlayCurrentPeripheralStatusChanged;


        public async Task<List<PeripheralResult>> GetListOfPeriphalsAsync()
        {
            if (IsSupported)
            {
                var property = PlayProduct?.PeripheralsProperty;
                if (property != null)
                {
                    var peripherals = new List<PeripheralResult>();

                    var peripheralDataResult = await (await property.ReadValueAsync()).ValueTask;
                    if (peripheralDataResult.IsSuccess && peripheralDataResult.Value != null)
                    {

                        // The device count must equal the number of names. On a mismatch the whole
                        // list is dropped instead of being partly built.
                        if (peripheralDataResult.Value.NumberOfDevices != peripheralDataResult.Value.ListOfDevices.Count)
                        {
                            _logger.Error("Amount of devices does not match list of friendlynames");
                            return new List<PeripheralResult>();
                        }

                        // The loop index is both the position in the name list and the index given
                        // to PeripheralResult. A device is Connected when its index is in
                        // CurrentConnectedDevices. For example, names [X, Y] with connected {1}
                        // give (Disconnected, 0, X) and (Connected, 1, Y).
                        for (int i = 0; i < peripheralDataResult.Value.NumberOfDevices; i++)
                        {
                            var status = peripheralDataResult.Value.CurrentConnectedDevices.Contains(i) ? DeviceHistoryStatusEnum.Connected : DeviceHistoryStatusEnum.Disconnected;
                            var name = peripheralDataResult.Value.ListOfDevices[i];
                            var result = new PeripheralResult(status, i, name);
                            peripherals.Add(result);
                        }
                    }
                    // A failed or null read still reaches this line and returns the empty list
                    // created above.
                    return peripherals;
                }
            }
            return new List<PeripheralResult>();
        }

        public async Task<bool> UpdatePeripheralAsync(int index, DeviceHistoryActionsEnum action)
        {
            if (IsSupported)
            {
                var property = PlayProduct?.PeripheralsProperty;
                if (property != null)
                {
                    var write = new PeripheralsWriteData(index, action);
                    var result = await property.WriteAsync(write);
                    return result;
                }
            }
            return false;
        }

        protected override void OnLoad()
        {
            if (PlayProduct != null)
            {
                // Subscribes on the product present at load time. CleanUp must find the same
                // product for the unsubscribe to remove this handler.
                PlayProduct.PeripheralsStatusChanged += OnPeripheralStatusChanged;
            }
        }

        protected override void CleanUp()
        {
            if (PlayProduct != null)
            {
                PlayProduct.PeripheralsStatusChanged -= OnPeripheralStatusChanged;
            }
        }

        protected override Task InitAsync()
        {
            return Task.FromResult(true);
        }

        private void OnPeripheralStatusChanged(object sender, PeripheralsData e)
        {
            // Passes the sender and the data through unchanged; nothing is raised when no
            // subscriber is attached.
            PlayCurrentPeripheralStatusChanged?.Invoke(sender, e);
        }
    }
}
