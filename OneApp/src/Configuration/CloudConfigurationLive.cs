namespace OneApp.Configuration;

/// <summary>
/// Cloud settings of the Live build: the release endpoint.
/// </summary>
public class CloudConfigurationLive : CloudConfigurationBase
{
    public CloudConfigurationLive() : base("https://cloud.audiovendor.example", "YOUR_CLOUD_LIVE_CLIENT_ID", "YOUR_CLOUD_LIVE_CLIENT_SECRET")
    {
    }
}
