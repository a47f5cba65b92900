/*
 * Reads and writes a product's Powerlink settings through the Mozart Powerlink API, converting the
 * channel selection between the Mozart and app enums. On failure, reads return null and writes
 * return false, each with a logged warning.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Powerlink;
using OneApp.Logging;
using OneApp.Mozart.Api.Source;

namespace OneApp.Mozart.Managers.Sources;

internal class PowerlinkManager : IProductPowerlinkManager
{
    /// <summary>
    /// A static logger shared by all instances.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PowerlinkManager));
    private MozartPowerlinkApi _powerlinkApi;

    public PowerlinkManager(MozartPowerlinkApi powerlinkApi)
    {
        _powerlinkApi = powerlinkApi;
    }

    /// <summary>
    /// A failed call and an empty body both give null, so callers must handle null.
    /// </summary>
    public async Task<PowerlinkSettings> GetPowerLinkSettingsAsync()
    {
        var result = await _powerlinkApi.GetPowerlinkSettings();
        if (!result.IsSuccessful || result.Result == null)
        {
            _logger.Warn("Failed getting PowerlinkSettings status");
            return null;
        }

        return new PowerlinkSettings(result.Result.AudioLatencyMs, Convert(result.Result.ChannelSelect), result.Result.Disabled);
    }

    /// <summary>
    /// Convert throws ArgumentOutOfRangeException for any channel other than Stereo, Left or Right,
    /// for example Mono. This happens before any request is sent.
    /// </summary>
    public async Task<bool> SetPowerLinkSettingsAsync(PowerlinkSettings powerlinkSettings)
    {
        var mozartPowerlinkSetting = new MozartPowerLinkSettings
        {
            AudioLatencyMs = powerlinkSettings.AudioLatencyMs,
            ChannelSelect = Convert(powerlinkSettings.ChannelSelect),
            Disabled = powerlinkSettings.Disabled,
        };
        var response = await _powerlinkApi.SetPowerlinkSettings(mozartPowerlinkSetting);

        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed setting powerlink settings");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Any Mozart value other than Stereo, Left or Right becomes Mono, so reading never throws
    /// here.
    /// </summary>
    private PowerLinkSettingsChannelSelect Convert(MozartPowerLinkSettingsChannelSelect channelSelect)
    {
        return channelSelect switch
        {
            MozartPowerLinkSettingsChannelSelect.Stereo => PowerLinkSettingsChannelSelect.Stereo,
            MozartPowerLinkSettingsChannelSelect.Left => PowerLinkSettingsChannelSelect.Left,
            MozartPowerLinkSettingsChannelSelect.Right => PowerLinkSettingsChannelSelect.Right,
            _ => PowerLinkSettingsChannelSelect.Mono,
        };
    }

    /// <summary>
    /// Only Stereo, Left and Right have Mozart counterparts. Mono or any other value throws, so
    /// writes must use one of those three.
    /// </summary>
    private MozartPowerLinkSettingsChannelSelect Convert(PowerLinkSettingsChannelSelect channelSelect)
    {
        return channelSelect switch
        {
            PowerLinkSettingsChannelSelect.Stereo => MozartPowerLinkSettingsChannelSelect.Stereo,
            PowerLinkSettingsChannelSelect.Left => MozartPowerLinkSettingsChannelSelect.Left,
            PowerLinkSettingsChannelSelect.Right => MozartPowerLinkSettingsChannelSelect.Right,
            _ => throw new System.ArgumentOutOfRangeException(nameof(channelSelect)),
        };
    }
}
