/*
 * Reads and writes ToneTouch sound settings, choosing one of two back ends by product capability.
 * Products with advanced listening modes go through the sound explore setup, and all others go
 * through the tone touch setup. Writes turn a ToneTouchConfiguration into a ToneTouch request
 * model. Reads turn the returned values back into a configuration and fall back to a default one
 * when nothing comes back.
 */
using System;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundExplore;
using OneApp.Dratedex.Managers.Sound.SoundSetup;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Logging;
using OneApp.Utilities;

namespace OneApp.Dratedex.Managers.Sound;

public class DratedexToneTouchManager : IProductToneTouchManager
{
    private readonly ProductType _productType;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexToneTouchManager");
    private readonly ToneTouchResource _toneTouchResource;
    private readonly SoundExploreResource _soundExploreResource;

    public DratedexToneTouchManager(
        ProductInfo productInfo,
        ToneTouchResource toneTouchResource,
        SoundExploreResource soundExploreResource,
        ProductType productType)
    {
        _toneTouchResource = toneTouchResource;
        _soundExploreResource = soundExploreResource;
        _productType = productType;
    }
    
    public event EventHandler<ToneTouchModel> ToneTouchChanged;

    public LazyResultBlock<ToneTouchModel> ToneTouchModelResult => new();

    /// <summary>
    /// Each access wraps the resource in a new setup object, so nothing is kept between calls.
    /// </summary>
    private SoundToneTouchSetup SoundToneTouchSetup => new SoundToneTouchSetup(_toneTouchResource);
    private SoundExploreSetup SoundExploreSetup => new SoundExploreSetup(_soundExploreResource);

    public async Task<bool> ChangeToneTouchAsync(ToneTouchConfiguration config)
    {
        try
        {
            // Copies the seven gain values from the configuration's tone touch plus the enabled
            // flag. K5 and K6 are sent here even though the read path below rebuilds a
            // configuration without them.
            var productToneTouch = config.GetToneTouch();

            var toneTouch = new ToneTouch
            {
                Gx1 = productToneTouch.Gx1,
                Gx2 = productToneTouch.Gx2,
                Gy1 = productToneTouch.Gy1,
                Gy2 = productToneTouch.Gy2,
                K5 = productToneTouch.K5,
                K6 = productToneTouch.K6,
                Gz = productToneTouch.Gz,
                Enabled = config.Enabled
            };
            // On advanced products, success means only that the awaited call finished without
            // throwing, since no result from it is used.
            if (_productType.Capabilities.SoundCapabilities.HasListeningModesAdvancedOnProduct)
            {
                await SoundExploreSetup.SetSoundExploreAsync(toneTouch);

                return true;
            }
            return await SoundToneTouchSetup.SetSoundToneTouchAsync(toneTouch);
        }
        catch (Exception e)
        {
            // Any exception from building or sending the settings ends here as false and is logged
            // only at info level, with just the message.
            _logger.Info("Failed to set ToneTouch: " + e.Message);
            return false;
        }
    }

    public async Task<ToneTouchConfiguration> GetToneTouchConfigurationAsync()
    {
        // The same capability flag as in ChangeToneTouchAsync picks the source, so reads and
        // writes reach the same back end. Unlike the write path, exceptions are not caught here.
        var soundToneTouch = _productType.Capabilities.SoundCapabilities.HasListeningModesAdvancedOnProduct
            ? (await SoundExploreSetup.GetSoundExploreAsync()).ToneTouch 
            : await SoundToneTouchSetup.GetToneTouchAsync();
        // A null tone touch gives a default configuration rather than null.
        if (soundToneTouch == null)
        {
            return new ToneTouchConfiguration();
        }
        return new ToneTouchConfiguration(soundToneTouch.Gx1, soundToneTouch.Gx2, soundToneTouch.Gy1, soundToneTouch.Gy2, soundToneTouch.Gz, soundToneTouch.Enabled);
    }
    
    /// <summary>
    /// Connect mode is not handled by this manager, and the call goes to DebugTask with forceReturn
    /// set to false.
    /// </summary>
    public Task<bool> SetConnectModeAsync(ConnectMode connectMode)
    {
        return DebugTask.ShouldNotBeCalledAsync<bool>(forceReturn: false);
    }
}
