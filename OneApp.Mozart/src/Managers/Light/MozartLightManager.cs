/*
 * Controls two product lights through the Mozart light API: an LED bar kept under a fixed key in
 * the LED settings map, and a logo light. The LED bar is changed by read-modify-write: settings
 * are fetched, the entry's Enabled flag is changed and the entry is sent back. Logo light methods
 * turn the enabled flag into the API's inverted Disabled flag and log warnings on failed
 * responses.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Logging;
using OneApp.Mozart.Api.Light;

namespace OneApp.Mozart.Managers.Light;

internal class MozartLightManager : IProductLightManager
{
    private readonly MozartApi _mozartApi;
    /// <summary>
    /// Key of the LED bar entry in the dictionary returned by GetLEDSettingsAsync; both LED methods
    /// look it up.
    /// </summary>
    private const string CA33LEDBar = "frontStrip";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartLightManager));

    public MozartLightManager(MozartApi mozartApi)
    {
        _mozartApi = mozartApi;
    }
    
    /// <inheritdoc />
    public async Task<bool> GetLedBarStatusAsync()
    {
        var result = await _mozartApi.LightApi.GetLEDSettingsAsync();
        if (result?.Result is not null)
        {
            // A missing key gives false, so a product without this entry reports the bar as off.
            return result.Result.TryGetValue(CA33LEDBar, out var value) 
                   && value.Enabled;
        }
        
        return false;
    }

    /// <inheritdoc />
    public async Task<bool> SetLedSettingsAsync(bool isEnabled)
    {
        var result = await _mozartApi.LightApi.GetLEDSettingsAsync();
        if (result?.Result is not null)
        {
            // If the entry is absent, nothing is written and false is returned, so the entry is
            // never created here.
            if (result.Result.TryGetValue(CA33LEDBar, out var value)) 
            {
                value.Enabled = isEnabled;
                var response = await _mozartApi.LightApi.SetLedSettingsAsync(CA33LEDBar, value);
                return response.IsSuccessful;
            }
        }
        
        return false;
    }

    /// <inheritdoc />
    public async Task<bool> SetLogoLightAsync(bool isEnabled)
    {
        var response = await _mozartApi.LightApi.SetLogoLightSettingAsync(new MozartLogoLightSettings
        {
            Disabled = !isEnabled
        });
        
        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed setting logo light settings error: " + response.ResponseError?.Message);
        }
        
        return response.IsSuccessful;
    }

    /// <inheritdoc />
    public async Task<bool> GetLogoLightStatusAsync()
    {
        var response = await _mozartApi.LightApi.GetLogoLightSettingsAsync();
        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed getting logo light settings error: " + response.ResponseError?.Message);
        }

        // The `is false` test makes a null response, a null result or Disabled true all give
        // false.
        return response?.Result?.Disabled is false;
    }
}
