/*
 * Adapts the product sound interface onto the zone API's sound resources. Each public method wraps
 * one resource from _zoneApi.SoundGroup in a new setup helper, reads the current device state and
 * either maps it into app models or writes a new value back. Bass, treble and loudness writes are
 * read-modify-write: they fetch the current adjustment first and resend the fields they leave
 * alone. Choosing a DSP filter also publishes a speaker-position analytics message through the
 * messenger hub. Interface members with no device support here route to
 * DebugTask.ShouldNotBeCalledAsync.
 */
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundExplore;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;
using OneApp.Dratedex.Helpers;
using OneApp.Dratedex.Managers.Sound.SoundSetup;
using OneApp.Dratedex.Models.Sound;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.Sound.Edge;
using OneApp.Core.Models.Product.Sound.SoundFeatures;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Logging;
using OneApp.Utilities;
using SoundMode = OneApp.Core.Models.Product.SoundMode.SoundMode;
using DspFilter = OneApp.Core.Models.Product.Sound.DspFilter;

namespace OneApp.Dratedex.Managers.Sound;

/// <summary>
/// Keeps no cached sound state, so every getter goes back to the device and every setter starts
/// from a fresh read.
/// </summary>
public class DratedexSoundManager : IProductSoundManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexSoundManager");

    private readonly ZoneApi _zoneApi;
    /// <summary>
    /// In the code below, the hub is used only to publish speaker-position analytics when a DSP
    /// filter is chosen.
    /// </summary>
    private readonly ITinyMessengerHub _tinyMessengerHub;

    public event EventHandler? OnSoundSettingsChanged;

    public DratedexSoundManager(ZoneApi zoneApi, ITinyMessengerHub tinyMessengerHub)
    {
        _zoneApi = zoneApi;
        _tinyMessengerHub = tinyMessengerHub;
    }

    public async Task<SoundAdjustments> GetSoundAdjustmentsAsync()
    {
        var setup = new SoundAdjustmentSetup(_zoneApi?.SoundGroup.AdjustmentResource);
        var adjustment = await setup.GetSoundAdjustmentAsync();
        // Bass and treble are paired with the first range the adjustment reports; a missing value
        // or range yields a null RangeValue instead of failing.
        var bass = CreateRangeValue(adjustment.Bass, adjustment.GetBassRange());
        var treble = CreateRangeValue(adjustment.Treble, adjustment.GetTrebleRange());
        // The fifth argument is passed as null, so callers receive no value in that slot from this
        // product.
        return new SoundAdjustments(bass, treble, adjustment.Loudness, adjustment.EcoMode, null);
    }

    public async Task SetBassAsync(int bass)
    {
        var setup = new SoundAdjustmentSetup(_zoneApi?.SoundGroup.AdjustmentResource);
        var currentAdjustment = await setup.GetSoundAdjustmentAsync();
        // Treble is carried over from the fresh read so that changing bass does not reset it; a
        // treble the device did not report is sent as 0.
        await setup.SetSoundAdjustmentAsync(new OneApp.Dratedex.Api.Zone.Resources.Sound.Adjustment(bass, currentAdjustment.Treble ?? 0));
    }

    public async Task SetTrebleAsync(int treble)
    {
        var setup = new SoundAdjustmentSetup(_zoneApi?.SoundGroup.AdjustmentResource);
        var currentAdjustment = await setup.GetSoundAdjustmentAsync();
        // Mirrors SetBassAsync: bass comes from the current read, or 0 when the device did not
        // report it.
        await setup.SetSoundAdjustmentAsync(new OneApp.Dratedex.Api.Zone.Resources.Sound.Adjustment(currentAdjustment.Bass ?? 0, treble));
    }

    public async Task<bool> GetLoudnessAsync()
    {
        var setup = new SoundAdjustmentSetup(_zoneApi?.SoundGroup.AdjustmentResource);
        var adjustment = await setup.GetSoundAdjustmentAsync();
        // A loudness the device did not report is treated as off.
        return adjustment.Loudness ?? false;
    }

    /// <summary>
    /// These interface members are not backed by this product and go to the debug stub.
    /// </summary>
    public Task<bool> SetSpeechEnhancementAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetAmbienceAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// The double is truncated to int before the request is built, so 2.7 becomes 2 and -1.5
    /// becomes -1. A missing active mode or request returns false, and any exception is logged and
    /// also returns false instead of propagating.
    /// </summary>
    public async Task<bool> SetBalanceAsync(double value)
    {
        try
        {
            var soundMode = new SoundModeSetup(_zoneApi?.SoundGroup.SoundModeResource);
            var activeSoundMode = await soundMode.GetActiveSoundModeAsync();
            var request = activeSoundMode?.BuildModifyBalanceRequest((int)value);
            if (request == null) return false;

            var response = await request.ExecuteAsync();
            return response.IsSuccessful;
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Failed to set balance");
            return false;
        }
    }

    public Task<bool> SetFaderAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetSpatialSurroundAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetSpatialHeightAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetSpatialWidthAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetSpatialEnvelopmentAsync(double value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetDynamicCompressionAsync(SoundFeatureCompression value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetBassManagementAsync(bool value) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public async Task SetLoudnessAsync(bool loudness)
    {
        var setup = new SoundAdjustmentSetup(_zoneApi?.SoundGroup.AdjustmentResource);
        var currentAdjustment = await setup.GetSoundAdjustmentAsync();

        // Bass and treble are resent from the current read, with 0 where none was reported, so
        // that only loudness changes.
        await setup.SetSoundAdjustmentAsync(new OneApp.Dratedex.Api.Zone.Resources.Sound.Adjustment(currentAdjustment.Bass ?? 0, currentAdjustment.Treble ?? 0, null, loudness));
    }

    public Task SetFadeInAsync(bool fadeIn) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetSpatialProcessingAsync(SoundFeatureSpatialProcessing value) => DebugTask.ShouldNotBeCalledAsync<bool>();
    public Task<bool> SetDirectivityAsync(DirectivityState value) => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// Returns whether the write succeeded together with the active mode's friendly name. The name
    /// is an empty string when there is no active mode, and the write is skipped when the
    /// configuration has no tone touch.
    /// </summary>
    public async Task<(bool, string?)> UpdateSelectedSoundModeAsync(ToneTouchConfiguration configuration)
    {
        var soundMode = new SoundModeSetup(_zoneApi?.SoundGroup.SoundModeResource);
        var soundExploreResource = _zoneApi?.SoundGroup.SoundExploreResource;
        var soundExplore = new SoundExploreSetup(soundExploreResource);

        var activeSoundMode = await soundMode.GetActiveSoundModeAsync();
        if (activeSoundMode == null)
        {
            return (false, string.Empty);
        }
        // The explore settings are read so they can be sent back unchanged alongside the new tone
        // touch. Unset flags default to false and content processing to its type's default.
        var exploreSound = await soundExplore.GetSoundExploreAsync();
        
        var productToneTouch = configuration?.GetToneTouch();
        if (productToneTouch == null || configuration == null)
        {
            return (false, activeSoundMode.FriendlyName);
        }

        // Copies the gain fields from the product model into the API model; Enabled comes from the
        // configuration, not from the tone touch.
        var toneTouch = new Api.Zone.Resources.Sound.ToneTouch
        {
            Gx1 = productToneTouch.Gx1,
            Gx2 = productToneTouch.Gx2,
            Gy1 = productToneTouch.Gy1,
            Gy2 = productToneTouch.Gy2,
            K5 = productToneTouch.K5,
            K6 = productToneTouch.K6,
            Gz = productToneTouch.Gz,
            Enabled = configuration.Enabled
        };

        var response = await activeSoundMode.BuildModifyAtmosSettingRequest(toneTouch,
            exploreSound.ContentProcessing.GetValueOrDefault(),
            exploreSound.Upmix ?? false,
            exploreSound.Virtualize ?? false,
            exploreSound.LfeTuning ?? false
            )
            .ExecuteAsync();
        return(response.IsSuccessful, activeSoundMode.FriendlyName);        
    }

    public async Task<bool> ResetSoundModeAsync(string id)
    {
        var soundMode = new SoundModeSetup(_zoneApi?.SoundGroup.SoundModeResource);
        return await soundMode.ResetSoundModeAsync(id);
        
    }

    public async Task<SoundMode?> GetActiveSoundModeAsync()
    {
        var soundMode = new SoundModeSetup(_zoneApi?.SoundGroup.SoundModeResource);
        var response = await soundMode.GetActiveSoundModeAsync();
       
        if (response != null)
        {
            // The API id is converted to a string for the app-level model.
            return new SoundMode { FriendlyName = response.FriendlyName, Id = response.Id.ToString() };
        }
        return null;
    }

    /// <summary>
    /// With extended false, only the available modes are mapped, and a null result gives an empty
    /// list. With extended true, every entry from GetSoundModesAsync is mapped from its key and
    /// value.
    /// </summary>
    public async Task<List<ToneTouchPresets>> GetToneTouchPresetsAsync(bool extended)
    {      
        var soundMode = new SoundModeSetup(_zoneApi?.SoundGroup.SoundModeResource);
        if(!extended)
        {
            var soundModes = await soundMode.GetAvailableSoundModesAsync();
            return soundModes?.Select(m => DratedexToneTouchHelper.ToToneTouchPresets(m))?.ToList() ?? new List<ToneTouchPresets>();
        }
        else
        {
            var soundModes = await soundMode.GetSoundModesAsync();
            return soundModes.Select(m => DratedexToneTouchHelper.ToToneTouchPresets(m.Key, m.Value)).ToList();
        }
    }

    public async Task<List<DspFilter>> GetDspFiltersAsync()
    {
        List<DspFilter> filters = new List<DspFilter>();

        var soundFilterSetup = new SoundDspFilterSetup(_zoneApi?.SoundGroup.DspFilterResource);
        var soundFilters = await soundFilterSetup.GetSoundDspFiltersAsync();
        // A response with no filter list yields an empty list rather than null.
        if (soundFilters.DspFilters == null)
        {
            return new List<DspFilter>();
        }
        foreach (var item in soundFilters.DspFilters)
        {
            // Type is derived from the friendly name, so filters with unrecognised names come back
            // as None.
            filters.Add(new DspFilter { Active = item.Active, Category = item.Category, FriendlyName = item.FriendlyName, Id = item.Id, Type = NameToType(item.FriendlyName) });
        }

        return filters;
    }

    public async Task<bool> SetDspFilterAsync(SoundDspFilterType filterType, ProductInfo productInfo)
    {
        var soundFilterSetup = new SoundDspFilterSetup(_zoneApi?.SoundGroup.DspFilterResource);
        var soundDspFilters = await soundFilterSetup.GetSoundDspFiltersAsync();
        // The filter is matched by name and may be null when no filter matches or the type has no
        // name case; that result is passed on unchanged.
        var selectedDspFilter = FindSelectedDspFilter(filterType, soundDspFilters.DspFilters, productInfo);
        
        return await soundFilterSetup.SetActiveDspfilterAsync(selectedDspFilter);
    }

    public async Task<EnabledSpeakers> GetSpeakersEnabledAsync()
    {
        var soundSetup = new SoundSpeakerEnableSetup(_zoneApi?.SoundGroup.SpeakerEnableResource);
        var response = await soundSetup.GetSpeakerEnableAsync();   
        var capValues = response?.Capabilities?.GetAvailableEnumeratedValues("enabledSpeakers");
            // A null response maps to Unknown. Otherwise the API enum is cast by its numeric
            // value, whereas the write path maps by member name in Convert.
            return response == null
            ? EnabledSpeakers.Unknown
            : (EnabledSpeakers)response.EnabledSpeakers;
    }

    public async Task<bool> SetEnabledSpeakersAsync(EnabledSpeakers soundDirection)
    {        
            var soundSetup = new SoundSpeakerEnableSetup(_zoneApi?.SoundGroup.SpeakerEnableResource);

            return await soundSetup.SetSoundSpeakerEnableAsync(Convert(soundDirection));
    }

    private OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerEnable.EnabledSpeakers Convert(EnabledSpeakers soundDirection)
    {
        // Any value without its own case, such as Unknown, is sent as Both.
        return soundDirection switch
        {
            EnabledSpeakers.Both => OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerEnable.EnabledSpeakers.Both,
            EnabledSpeakers.Front => OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerEnable.EnabledSpeakers.Front,
            EnabledSpeakers.Rear => OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerEnable.EnabledSpeakers.Rear,
            _ => OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerEnable.EnabledSpeakers.Both
        };
    }

    /// <summary>
    /// For each named type, the analytics message is published before the lookup, so it goes out
    /// even when no filter with that name exists. The default case returns null without publishing.
    /// </summary>
    private Api.Zone.Resources.Sound.DspFilter? FindSelectedDspFilter(SoundDspFilterType dspFilterType, List<Api.Zone.Resources.Sound.DspFilter>? soundDspFilters, ProductInfo productInfo)
    {
        switch(dspFilterType)
        {
            case SoundDspFilterType.Corner:
                _tinyMessengerHub.Publish(SpeakerPositionAnalyticsMessageBase.Corner(productInfo));
                return soundDspFilters?.FirstOrDefault(x => x.FriendlyName == "Corner");
            case SoundDspFilterType.Wall:
                _tinyMessengerHub.Publish(SpeakerPositionAnalyticsMessageBase.Wall(productInfo));
                return soundDspFilters?.FirstOrDefault(x => x.FriendlyName == "Wall");
            case SoundDspFilterType.Free:
                _tinyMessengerHub.Publish(SpeakerPositionAnalyticsMessageBase.Free(productInfo));
                return soundDspFilters?.FirstOrDefault(x => x.FriendlyName == "Free");
            case SoundDspFilterType.Table:
                _tinyMessengerHub.Publish(SpeakerPositionAnalyticsMessageBase.Table(productInfo));
                return soundDspFilters?.FirstOrDefault(x => x.FriendlyName == "Table");
            default:
                return null;
        }
    }

    /// <summary>
    /// Only the first range entry is used, and its Min and Max are cast to int. For example,
    /// current 3 with a first range of -10 to 10 gives RangeValue(3, -10, 10). A null or empty
    /// range, or a null current value, gives null.
    /// </summary>
    private static RangeValue? CreateRangeValue(int? current, List<OneApp.Dratedex.Api.Core.Range> range)
    {
        if (range == null) return null;
        if (current.HasValue)
        {
            var currentValue = current.Value;
            var first = range.FirstOrDefault();
            if (first != null) return new RangeValue(currentValue, (int)first.Min, (int)first.Max);
        }
        return null;
    }

    /// <summary>
    /// Matching is exact and case-sensitive, using the same names that FindSelectedDspFilter looks
    /// up; any other name maps to None.
    /// </summary>
    private static SoundDspFilterType NameToType(string name) =>
        name switch
        {
            "Free" => SoundDspFilterType.Free,
            "Corner" => SoundDspFilterType.Corner,
            "Wall" => SoundDspFilterType.Wall,
            "Table" => SoundDspFilterType.Table,
            _ => SoundDspFilterType.None,
        };

    /// <summary>
    /// Not backed by this product; goes to the debug stub like the other unsupported members.
    /// </summary>
    public Task<bool> SetAdvancedBeamFormingAsync(int value) => DebugTask.ShouldNotBeCalledAsync<bool>();
}
