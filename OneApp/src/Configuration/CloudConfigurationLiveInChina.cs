namespace OneApp.Configuration;

/// <summary>
/// Cloud settings of the LiveInChina build, which has its own endpoint.
/// </summary>
public class CloudConfigurationLiveInChina : CloudConfigurationBase
{
    public CloudConfigurationLiveInChina() : base("https://cloud.cn-audiovendor.example", "YOUR_CLOUD_CHINA_CLIENT_ID", "YOUR_CLOUD_CHINA_CLIENT_SECRET")
    {
    }
}
