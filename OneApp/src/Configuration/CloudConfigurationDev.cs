namespace OneApp.Configuration;

/// <summary>
/// Cloud settings of every build that is not live: the integration endpoint.
/// </summary>
public class CloudConfigurationDev : CloudConfigurationBase
{
    public CloudConfigurationDev() : base("https://int-cloud.audiovendor.example", "YOUR_CLOUD_INTEGRATION_CLIENT_ID", "YOUR_CLOUD_INTEGRATION_CLIENT_SECRET")
    {
    }
}
