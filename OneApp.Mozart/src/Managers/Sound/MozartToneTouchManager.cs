/*
 * Reads and writes the tone touch X, Y and Z settings through the Mozart tone touch API,
 * converting between the shared ToneTouchConfiguration and the Mozart MozartSoundToneTouch shape.
 * A failed read logs a warning and returns a default configuration rather than throwing.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Utils;
using OneApp.Logging;
using OneApp.Mozart.Api.Sound;
using OneApp.Utilities;
using System;
using System.Threading.Tasks;

namespace OneApp.Mozart.Managers.Sound;

internal class MozartToneTouchManager : IProductToneTouchManager
{
    private readonly static ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartToneTouchManager));
    private readonly MozartToneTouchApi _api;

    public MozartToneTouchManager(MozartToneTouchApi api)
    {
        _api = api;
    }

    public event EventHandler<ToneTouchModel>? ToneTouchChanged;
    /// <summary>
    /// Because the property is expression-bodied, every access returns a new, separate
    /// LazyResultBlock.
    /// </summary>
    public LazyResultBlock<ToneTouchModel> ToneTouchModelResult => new LazyResultBlock<ToneTouchModel>();

    public async Task<bool> ChangeToneTouchAsync(ToneTouchConfiguration config)
    {
        var settings = new MozartSoundToneTouch
        {
            X = config.X,
            Y = config.Y,
            Z = config.Z
        };
        // Only the success flag is returned, and a failed write is not logged here.
        return (await _api.SetToneTouch(settings)).IsSuccessful;
    }

    public async Task<ToneTouchConfiguration> GetToneTouchConfigurationAsync()
    {
        var result = await _api.GetToneTouch();
        if (!result.IsSuccessful)
        {
            _logger.Warn($"Could not get tonetouch from product: {result.ResponseError?.ToLogString()}");
            return new ToneTouchConfiguration();
        }

        var resultSettings = result.Result;
        // A Z the product leaves out becomes 0 through GetValueOrDefault, while X and Y are taken
        // as given.
        return new ToneTouchConfiguration(resultSettings.X, resultSettings.Y, resultSettings.Z.GetValueOrDefault(), true);
    }

    public Task<bool> SetConnectModeAsync(ConnectMode connectMode) => DebugTask.ShouldNotBeCalledAsync(false);
}
