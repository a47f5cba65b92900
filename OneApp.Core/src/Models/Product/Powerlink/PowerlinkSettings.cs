namespace OneApp.Core.Models.Product.Powerlink;

/// <summary>
/// How a product drives the speakers on its Power Link output: the delay, the channel it sends
/// and whether the output is off.
/// </summary>
public class PowerlinkSettings
{
    public PowerlinkSettings(int audioLatencyMs, PowerLinkSettingsChannelSelect channelSelect, bool disabled)
    {
        AudioLatencyMs = audioLatencyMs;
        ChannelSelect = channelSelect;
        Disabled = disabled;
    }

    public int AudioLatencyMs { get; }

    public PowerLinkSettingsChannelSelect ChannelSelect { get; }

    public bool Disabled { get; }
}
