/*
 * Reads and writes tone touch and connect-mode settings on a Play product. The tone touch model
 * comes from the product's lazy result block. Setting a connect mode carries over the product's
 * current always-on flag and publishes an analytics message with the outcome. With no product, the
 * methods return an empty block, null or false.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Play.Managers.ToneTouch;

public class PlayToneTouchManager : PortableAudioProductManagerBase, IProductToneTouchManager
{
    private readonly ITinyMessengerHub _tinyMessengerHub;

    public event EventHandler<ToneTouchModel> ToneTouchChanged;

    public PlayToneTouchManager(ITinyMessengerHub tinyMessengerHub)
    {
        _tinyMessengerHub = tinyMessengerHub;
    }

    /// <summary>
    /// A fresh empty block stands in when no product is loaded.
    /// </summary>
    public LazyResultBlock<ToneTouchModel> ToneTouchModelResult => PortableProduct?.ToneTouchResult ?? new();

    public Task<bool> ChangeToneTouchAsync(ToneTouchConfiguration config)
    {
        if (PortableProduct != null)
        {
            return PortableProduct.WriteToneTouchAsync(config);
        }
        return Task.FromResult(false);
    }

    public async Task<ToneTouchConfiguration> GetToneTouchConfigurationAsync()
    {
        if (PortableProduct != null)
        {
            var model = PortableProduct.ToneTouchResult?.ValueTask;
            if (model == null)
            {
                return null;
            }
            var config = await model;
            // A failed read yields null rather than a default configuration.
            return !config.IsSuccess ? null : config.Value.Configuration;
        }
        return null;
    }

    public async Task<bool> SetConnectModeAsync(ConnectMode connectMode)
    {
        if (PortableProduct != null && PortableProduct.OneTouchResult != null)
        {
            // The current one-touch state is read first so that AlwaysOnEnabled is carried over
            // and only the connect mode changes.
            var vr = await PortableProduct.OneTouchResult.ValueTask;
            if (vr.IsSuccess)
            {
                var config = new Core.Models.Product.FunctionConfiguration.FunctionConfiguration()
                {
                    ConnectMode = connectMode,
                    AlwaysOnEnabled = vr.Value.AlwaysOnEnabled,
                };
                string productTypeAsString = PortableProduct.PlayProductType.ToString();
                var writeResult = await PortableProduct.WriteOneTouchSelectionAsync(config);
                // Analytics records the mode name on success and the failure marker otherwise, so
                // every write attempt is reported.
                string connectModeAsString = writeResult ? connectMode.ToString() : OneTouchAnalyticsMessage.FailedToSetConnectMode;
                _tinyMessengerHub.Publish(new OneTouchAnalyticsMessage(productTypeAsString, connectModeAsString));
                return writeResult;
            }
        }
        // No analytics is sent when there is no product or the current state could not be read.
        return false;
    }

    protected override Task InitAsync()
    {
        return Task.FromResult(true);
    }

    private void OnToneTouchChanged(object sender, ToneTouchModel e)
    {
        ToneTouchChanged?.Invoke(sender, e);
    }
}
