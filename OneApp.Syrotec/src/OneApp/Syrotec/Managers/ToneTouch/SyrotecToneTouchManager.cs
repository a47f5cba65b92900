/*
 * Exposes a portable product's tone touch settings and its one-touch connect mode. Reads come from
 * the product's lazily loaded result blocks, and writes go to the product. Each connect-mode write
 * that gets as far as the device publishes an analytics message carrying the mode or a failure
 * marker. Tone touch change events from a Syrotec product are re-raised by handlers attached in
 * OnLoad and removed in CleanUp; InitAsync has nothing to load.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.FunctionConfiguration;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.ToneTouch;

public class SyrotecToneTouchManager : PortableAudioProductManagerBase, IProductToneTouchManager
{
    private readonly ITinyMessengerHub _tinyMessengerHub;

    public SyrotecToneTouchManager(ITinyMessengerHub tinyMessengerHub)
    {
        _tinyMessengerHub = tinyMessengerHub;
    }

    public event EventHandler<ToneTouchModel> ToneTouchChanged;

    /// <summary>
    /// Without a product, each access returns a new empty block rather than null.
    /// </summary>
    public LazyResultBlock<ToneTouchModel> ToneTouchModelResult => PortableProduct?.ToneTouchResult ?? new();

    public Task<bool> ChangeToneTouchAsync(ToneTouchConfiguration config)
    {
        if (PortableProduct is not null)
        {
            return PortableProduct.WriteToneTouchAsync(config);
        }

        return Task.FromResult(false);
    }

    /// <summary>
    /// Returns null when there is no product, no result block or the load failed; otherwise the
    /// loaded model's configuration.
    /// </summary>
    public async Task<ToneTouchConfiguration> GetToneTouchConfigurationAsync()
    {
        if (PortableProduct is not null)
        {
            var task = PortableProduct.ToneTouchResult?.ValueTask;
            if (task is null)
            {
                return null;
            }

            var result = await task;
            return result.IsSuccess ? result.Value?.Configuration : null;
        }

        return null;
    }

    /// <summary>
    /// The current one-touch state is read first so AlwaysOnEnabled is written back unchanged and
    /// only the connect mode changes. Example: with AlwaysOnEnabled true on the device, the write
    /// carries the new mode and true. Returns false without analytics when there is no product, no
    /// block or the read fails.
    /// </summary>
    public async Task<bool> SetConnectModeAsync(ConnectMode connectMode)
    {
        if (PortableProduct?.OneTouchResult is not null)
        {
            var oneTouchResult = await PortableProduct.OneTouchResult.ValueTask;
            if (oneTouchResult.IsSuccess)
            {
                var functionConfiguration = new FunctionConfiguration
                {
                    ConnectMode = connectMode,
                    AlwaysOnEnabled = oneTouchResult.Value?.AlwaysOnEnabled ?? false,
                };

                // The product type is captured before the write for the analytics message.
                var productType = PortableProduct.BaldwinProductType.ToString();
                var success = await PortableProduct.WriteOneTouchSelectionAsync(functionConfiguration);

                // A failed write is recorded with the failure marker instead of the mode name.
                var connectModeResult = success ? connectMode.ToString() : OneTouchAnalyticsMessage.FailedToSetConnectMode;
                _tinyMessengerHub.Publish(new OneTouchAnalyticsMessage(productType, connectModeResult));

                return success;
            }
        }

        return false;
    }

    protected override void OnLoad()
    {
        if (PortableProduct is SyrotecPortableAudioProduct syrotecPortableAudioProduct)
        {
            syrotecPortableAudioProduct.ToneTouchModelChanged += OnToneTouchChanged;
        }
    }

    protected override void CleanUp()
    {
        if (PortableProduct is SyrotecPortableAudioProduct syrotecPortableAudioProduct)
        {
            syrotecPortableAudioProduct.ToneTouchModelChanged -= OnToneTouchChanged;
        }
    }

    protected override Task InitAsync()
    {
        return Task.FromResult(true);
    }

    private void OnToneTouchChanged(object sender, ToneTouchModel data)
    {
        // Forwards the original sender.
        ToneTouchChanged?.Invoke(sender, data);
    }
}
