/*
 * Reads and writes sound-explore settings through a zone resource, converting content processing
 * between app-side and resource-side types. Each setter puts one value in a new SoundExplore and
 * passes it to SetExploreAsync, which builds a modify request, runs it and logs a warning if it
 * fails. GetFilterValuesAsync builds a get request and maps the response body to FilterValues. A
 * null resource or null request makes a setter do nothing and the getter return default.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundExplore;
using OneApp.Dratedex.Extensions;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Sound;
using OneApp.Logging;

namespace OneApp.Dratedex.Managers.Sound;

public class DratedexSoundFilterManager : IProductSoundFilterManager
{
    private readonly SoundExploreResource _soundExploreResource;
    /// <summary>
    /// Static, so one logger is shared by every instance.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DratedexSoundFilterManager));

    public DratedexSoundFilterManager(SoundExploreResource soundExploreResource)
    {
        _soundExploreResource = soundExploreResource;
    }
    
    public async void SetContentProcessingAsync(ContentProcessing contentProcessing)
    {
        // Only ContentProcessing is assigned; the other SoundExplore properties keep their initial
        // values.
        await SetExploreAsync(
            new SoundExplore { ContentProcessing = contentProcessing.ToBnrContentProcessing() },
            "Failed to set contentProcessing");
    }
    
    public async void SetUpmixAsync(bool enabled)
    {
        await SetExploreAsync(new SoundExplore { Upmix = enabled }, "Failed to set upmix");
    }
    
    public async void SetVirtualizeAsync(bool enabled)
    {
        await SetExploreAsync(new SoundExplore { Virtualize = enabled }, "Failed to set virtualize");
    }
    
    public async void SetLfeTuningAsync(bool enabled)
    {
        await SetExploreAsync(new SoundExplore { LfeTuning = enabled }, "Failed to set lfeTuning");
    }
    
    /// <summary>
    /// Fields missing from the body fall back, so a body with Upmix null and Virtualize true gives
    /// upmix false and virtualize true.
    /// </summary>
    public async Task<FilterValues> GetFilterValuesAsync()
    {
        // Default values when the resource is null or builds no request, the same as on a failed
        // request.
        var request = _soundExploreResource?.BuildGetSoundExploreRequest();
        if (request == null)
            return default;

        var response = await request.ExecuteAsync();

        if (!response.IsSuccessful)
        {
            _logger.Warn($"Failed to obtain sound explore values: {response.Error?.ToLogString()}");
            return default;
        }

        // Read only after the success check, so a failed response never reaches the mapping.
        var filterValues = response.Body();

        return new FilterValues(
            contentProcessing: filterValues.ContentProcessing?.ToAppContentProcessing() ?? default,
            upmix: filterValues.Upmix ?? false,
            virtualize: filterValues.Virtualize ?? false,
            lfeTuning: filterValues.LfeTuning ?? false
        );
    }

    private async Task SetExploreAsync(SoundExplore explore, string errorMessage)
    {
        var request = _soundExploreResource?.BuildModifyRequest(explore);
        if (request == null)
            return;

        var response = await request.ExecuteAsync();
        
        if (!response.IsSuccessful)
        {
            // Failures are logged with the caller's message as prefix and not thrown, so the
            // caller gets no failure result.
            _logger.Warn($"{errorMessage}: {response.Error?.ToLogString()}");
        }
    }
}
