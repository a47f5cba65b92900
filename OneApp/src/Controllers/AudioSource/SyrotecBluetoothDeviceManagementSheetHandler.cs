/*
 * Decides whether a paired-device sheet applies to a product and, when asked, publishes an
 * analytics message and shows a sheet listing that product's Bluetooth devices. Opening refreshes
 * the device list first if the manager reports it stale. Each device then becomes a numbered
 * swipeable cell, and all cells go into a single group of a hero-list sheet. Devices are ordered
 * playing first, then connected, then disconnected ones in reverse of their stored order.
 */
using OneApp.Syrotec.Api.BluetoothManagement;
using OneApp.Syrotec.Interfaces;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Playback;
using OneApp.Interfaces;
using OneApp.Strings;
using OneApp.Styles;

namespace OneApp.Controllers.AudioSource;

/// <summary>
/// Builds and opens the sheet listing the Bluetooth devices paired with an Syrotec product.
/// </summary>
public class SyrotecBluetoothDeviceManagementSheetHandler
{
    /// <summary>
    /// Held as Lazy, so the sheet manager is resolved only when a sheet is first displayed.
    /// </summary>
    private readonly Lazy<ISheetManager> _sheetManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;

    public SyrotecBluetoothDeviceManagementSheetHandler(
        Lazy<ISheetManager> sheetManager,
        ITinyMessengerHub tinyMessengerHub)
    {
        _sheetManager = sheetManager;
        _tinyMessengerHub = tinyMessengerHub;
    }

    /// <summary>
    /// True only when the product is connected, is an Syrotec product whose device manager is
    /// supported, and the current source is Bluetooth; a null sources object gives false.
    /// </summary>
    public bool HasSheetToShow(
        IProduct product,
        AppAudioSources appAudioSources)
        => product is { IsConnected: true } and
        ISyrotecProduct { SyrotecBluetoothDevicesManager.IsSupported: true } &&
        appAudioSources?.AudioSource == AppAudioSource.Bluetooth;

    /// <summary>
    /// Does nothing for products that are not Syrotec products, so no analytics message is
    /// published for them.
    /// </summary>
    public async Task OpenBluetoothDevicesSheetAsync(
        IProduct product,
        AppAudioSources appAudioSources)
    {
        if (product is ISyrotecProduct syrotecProduct)
        {
            // The analytics message is published before the list refresh and display, so it is
            // sent even if either later step throws.
            _tinyMessengerHub.Publish(new AudioSourceInteractionAnalyticsMessage(syrotecProduct.ProductInfo));

            await OpenNonInteractiveBluetoothDevicesSheetAsync(syrotecProduct);
        }
    }

    private async Task OpenNonInteractiveBluetoothDevicesSheetAsync(
        ISyrotecProduct product)
    {
        // Refreshing before AllDevices is read makes the sheet show the updated list; otherwise
        // the current list is used as is.
        if (product.SyrotecBluetoothDevicesManager.NeedsListUpdate)
        {
            await product.SyrotecBluetoothDevicesManager.UpdateDeviceListAsync();
        }

        Unfinished.DH14.TODO("Do we supports updates while the sheet i open?");

        var allSyrotecDevices = product.SyrotecBluetoothDevicesManager.AllDevices;

        // All cells sit in one group, and the sheet gets the BluetoothDevices title with empty
        // strings for its two other text arguments.
        var heroListItem = new SelectableCellGroupViewModel(new(CreateBluetoothDeviceCellViewModels(allSyrotecDevices)));
        var sheetModel = new HeroListSheetModel(FeatureResources.BluetoothDevices, "", "", cellGroups: [heroListItem]);
        await _sheetManager.Value.DisplayHeroListSheetAsync(sheetModel);
    }

    private List<SelectableCellViewModelBase> CreateBluetoothDeviceCellViewModels(
        List<SyrotecBluetoothManagementDevice> bluetoothDevices)
    {
        var cellViewModels = new List<SelectableCellViewModelBase>();

        // Each device falls into exactly one group, and a playing device comes first whatever its
        // IsConnected value. For example, [A disconnected, B playing, C connected, D disconnected]
        // becomes B, C, D, A.
        List<SyrotecBluetoothManagementDevice> playingDevices = [.. bluetoothDevices.Where(d => d.IsPlaying), .. bluetoothDevices.Where(d => d is { IsPlaying: false, IsConnected: true }), .. bluetoothDevices.Where(d => d is { IsPlaying: false, IsConnected: false }).Reverse()];

        for (var i = 0; i < playingDevices.Count; i++)
        {
            var bluetoothDevice = playingDevices[i];

            var deviceName = bluetoothDevice.GetNameOrFallback();

            // Labels number from 1 in display order, so the example gives "1. B". Disconnected
            // devices are marked unavailable, and playing ones are selected with the yellow
            // highlight.
            var bluetoothDevicesCell = new SwipeableActionCellViewModel(
                $"{i + 1}. {deviceName}")
            {
                SelectedBackgroundColor = RalvinexColors.RalvinexYellow,
                IsAvailable = bluetoothDevice.IsConnected,
                IsSelected = bluetoothDevice.IsPlaying
            };

            cellViewModels.Add(bluetoothDevicesCell);
        }

        // An empty device list yields an empty list, so the sheet opens with no cells.
        return cellViewModels;
    }
}
