using OneApp.Cloud;

namespace OneApp.Configuration;

/// <summary>
/// Cloud settings shared by the build configurations. Each value can be set from outside through
/// an environment variable (ONEAPP_CLOUD_BASE_URL, ONEAPP_CLOUD_CLIENT_ID,
/// ONEAPP_CLOUD_CLIENT_SECRET, ONEAPP_CLOUD_SCOPES), so a run can point the app at another cloud;
/// without one the build's own value is used.
/// </summary>
public abstract class CloudConfigurationBase : ICloudConfiguration
{
    public const string BaseUrlSetting = "ONEAPP_CLOUD_BASE_URL";
    public const string ClientIdSetting = "ONEAPP_CLOUD_CLIENT_ID";
    public const string ClientSecretSetting = "ONEAPP_CLOUD_CLIENT_SECRET";
    public const string ScopesSetting = "ONEAPP_CLOUD_SCOPES";

    private const string DefaultScopes = "openid profile offline_access";

    protected CloudConfigurationBase(string defaultBaseUrl, string defaultClientId, string defaultClientSecret)
    {
        BaseUrl = Setting(BaseUrlSetting, defaultBaseUrl).TrimEnd('/');
        ClientId = Setting(ClientIdSetting, defaultClientId);
        ClientSecret = Setting(ClientSecretSetting, defaultClientSecret);
        Scopes = Setting(ScopesSetting, DefaultScopes);
    }

    public string ClientId { get; }

    public string ClientSecret { get; }

    public string BaseUrl { get; }

    public string Scopes { get; }

    internal static string Setting(string name, string defaultValue)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
    }
}
