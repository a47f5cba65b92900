using System.Threading.Tasks;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.FunctionConfiguration;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.SharedPortableAudio.Interfaces.Managers;

namespace OneApp.SharedPortableAudio.Managers;

/// <summary>
/// Reads and writes the connect mode of the portable product's one-touch control and reports
/// changes to analytics.
/// </summary>
public class PortableAudioOneTouchManager : PortableAudioProductManagerBase, IPortableOneTouchManager
{
    private readonly ITinyMessengerHub _tinyMessengerHub;

    public PortableAudioOneTouchManager(ITinyMessengerHub tinyMessengerHub)
    {
        _tinyMessengerHub = tinyMessengerHub;
    }

    /// <summary>
    /// The connect mode of the product's one-touch read; a failed block when no product is attached.
    /// </summary>
    public LazyResultBlock<ConnectMode> CurrentConnectModeResult =>
        PortableProduct?.OneTouchResult is { } oneTouchResult
            ? LazyResultBlock<ConnectMode>.FromTaskWithNullHandling(oneTouchResult.ValueTask, configuration => configuration.ConnectMode)
            : new LazyResultBlock<ConnectMode>();

    public async Task<bool> SetConnectModeAsync(ConnectMode connectMode)
    {
        if (PortableProduct?.OneTouchResult is null)
        {
            return false;
        }

        var oneTouchResult = await PortableProduct.OneTouchResult.ValueTask;
        if (!oneTouchResult.IsSuccess)
        {
            return false;
        }

        // The always-on setting is kept from the current read, so changing the mode does not reset it.
        var functionConfiguration = new FunctionConfiguration
        {
            ConnectMode = connectMode,
            AlwaysOnEnabled = oneTouchResult.Value?.AlwaysOnEnabled ?? false,
        };

        var productType = PortableProduct.BaldwinProductType.ToString();
        var success = await PortableProduct.WriteOneTouchSelectionAsync(functionConfiguration);

        var connectModeResult = success ? connectMode.ToString() : OneTouchAnalyticsMessage.FailedToSetConnectMode;
        _tinyMessengerHub.Publish(new OneTouchAnalyticsMessage(productType, connectModeResult));

        return success;
    }

    protected override Task InitAsync()
    {
        return Task.CompletedTask;
    }
}
