/*
 * Exposes a portable audio product's four dual-mode toggles as ProductProperty values and reads
 * the current options. The constructor gives each property a delegate that yields true only while
 * the product reports a BLE connection. InitAsync then binds each property to the matching
 * property on the product's dual-mode API; if that API is null at init, they stay unbound.
 * GetOptionsAsync fetches a four-bool tuple from the API and maps it to DualModeOptions.
 */
using OneApp.Syrotec.Api;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Common;
using OneApp.Core.Models.Product.DualMode;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers;

public class SyrotecDualModeManager : PortableAudioProductManagerBase, IProductDualModeManager {
    public SyrotecDualModeManager() {
        AutoConnectBluetooth = new ProductProperty<bool>(() => Product?.IsBleConnected ?? false);
        DoNotDisturb = new ProductProperty<bool>(() => Product?.IsBleConnected ?? false);
        AutoMute = new ProductProperty<bool>(() => Product?.IsBleConnected ?? false);
        AutoConnectDongle = new ProductProperty<bool>(() => Product?.IsBleConnected ?? false);
    }

    public ProductProperty<bool> AutoConnectBluetooth { get; }
    public ProductProperty<bool> DoNotDisturb { get; }
    public ProductProperty<bool> AutoMute { get; }
    public ProductProperty<bool> AutoConnectDongle { get; }

    /// <summary>
    /// This is null when PortableProduct is missing or is not a SyrotecPortableAudioProduct. In
    /// that case the delegates yield false and both async methods skip the API.
    /// </summary>
    private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;

    public async Task<DualModeOptions> GetOptionsAsync(CancellationToken token = default) {
        var api = Product?.DualModeApi;
        if(api != null) {
            var result = await api.GetOptionsAsync(token);
            return Convert(result);
        }
        return new DualModeOptions {};
    }

    protected override Task InitAsync() {
        var api = Product?.DualModeApi;
        if(api != null) {
            AutoConnectBluetooth.ApiProperty = api.AutoConnectBluetoothProperty;
            DoNotDisturb.ApiProperty = api.DoNotDisturbProperty;
            AutoMute.ApiProperty = api.AutoMuteProperty;
            AutoConnectDongle.ApiProperty = api.AutoConnectDongleProperty;
        }
        return Task.FromResult(true);
    }

    /// <summary>
    /// The tuple order is AutoConnectBluetooth, DoNotDisturb, AutoMute, AutoConnectDongle. For
    /// example, (true, false, false, true) sets AutoConnectBluetooth and AutoConnectDongle to true.
    /// </summary>
    private DualModeOptions Convert((bool, bool, bool, bool) tuple) => new() { AutoConnectDongle = tuple.Item4, AutoConnectBluetooth = tuple.Item1, DoNotDisturb = tuple.Item2, AutoMute = tuple.Item3 };
}
