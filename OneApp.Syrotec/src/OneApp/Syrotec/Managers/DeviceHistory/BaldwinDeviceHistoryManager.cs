/*
 * Reads and updates the peripheral device history of a connected product through its
 * DeviceHistoryApi. Every public call first checks IsSupported, a capability check against the
 * product's software version. Unsupported, disconnected or API-less products give an empty list or
 * false instead of an error. The list is built by one First query followed by repeated Next
 * queries.
 */
using OneApp.Syrotec.Api.Peripherals;
using OneApp.Syrotec.Models.Peripherals;
using OneApp.Core.Models.Product.DeviceHistory;
using OneApp.Core.Models.Product.Peripheral;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.DeviceHistory;

/// <inheritdoc cref="OneApp.Core.Interfaces.Product.IPeripheralDeviceManager"/>
public class BaldwinDeviceHistoryManager : PortableAudioProductManagerBase, Core.Interfaces.Product.IPeripheralDeviceManager
{
    private readonly Core.Models.Product.ProductInfo _productInfo;

    public BaldwinDeviceHistoryManager(Core.Models.Product.ProductInfo productInfo)
    {
        _productInfo = productInfo;
    }


    /// <summary>
    /// False whenever the product is not a SyrotecPortableAudioProduct, has no type or portable
    /// audio capabilities, or the capability check returns false.
    /// </summary>
    public bool IsSupported => Product?.ProductType?.Capabilities.PortableAudioCapabilities?.SupportsDevicePeripheralsHistory(_productInfo?.ProductSoftwareVersion()) ?? false;

    #region PRIVATE

    private SyrotecPortableAudioProduct Product
    {
        get
        {
            // Null when the base product is a different type, which turns IsSupported and
            // DeviceHistoryApi into false and null.
            return base.PortableProduct as SyrotecPortableAudioProduct;
        }
    }

    private DeviceHistoryApi DeviceHistoryApi => Product?.DeviceHistoryApi;

    public async Task<bool> UpdatePeripheralAsync(int index, DeviceHistoryActionsEnum action)
    {
        // Short-circuits, so the API is called only when supported and present.
        return (IsSupported && DeviceHistoryApi != null && await DeviceHistoryApi.UpdateDeviceAsync(index, action));
    }

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("BaldwinDeviceHistoryManager");

    public async Task<List<PeripheralResult>> GetListOfPeriphalsAsync()
    {
        List<PeripheralResult> listOfPeripherals = new();
        if (IsSupported)
        {
            bool isConnected = base.PortableProduct?.IsBleConnected ?? false;
            if (isConnected && DeviceHistoryApi != null)
            {
                var info = await DeviceHistoryApi.GetDeviceHistoryAsync(DeviceHistorySearchTypesEnum.First);
                if (info.IsSuccess && info.Result != null)
                {
                    // The first entry is added without checking its index.
                    PeripheralResult firstData = new PeripheralResult(info.Result.Status, info.Result.Index, info.Result.FriendlyName);
                    listOfPeripherals.Add(firstData);

                    bool keepGoing = true;
                    while (keepGoing)
                    {
                        var peripheralInfo = await DeviceHistoryApi.GetDeviceHistoryAsync(DeviceHistorySearchTypesEnum.Next);
                        if (peripheralInfo.IsSuccess && peripheralInfo.Result != null)
                        {
                            // The walk stops on index -1 or once the list already holds 11
                            // entries, so at most 11 are returned. Example: with 11 entries
                            // stored, the next response is dropped and the loop ends. An entry
                            // with index -1 is never added.
                            keepGoing = (peripheralInfo.Result.Index != -1 && listOfPeripherals.Count < 11);
                            if (keepGoing)
                            {
                                PeripheralResult nextData = new PeripheralResult(peripheralInfo.Result.Status, peripheralInfo.Result.Index, peripheralInfo.Result.FriendlyName);
                                listOfPeripherals.Add(nextData);
                            }
                        }
                        else
                        {
                            // A failed or empty Next response ends the walk and keeps the entries
                            // gathered so far.
                            keepGoing = false;
                        }
                    }
                }
            }
        }
        return listOfPeripherals;
    }

    /// <summary>
    /// No set-up is needed; every call queries the API directly.
    /// </summary>
    protected override Task InitAsync()
    {
        // do nothing
        return Task.FromResult(0);
    }

    #endregion PRIVATE
}
