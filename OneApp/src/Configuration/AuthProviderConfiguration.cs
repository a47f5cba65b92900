using OneApp.Cloud;
using OneApp.Core.Interfaces;

namespace OneApp.Configuration;

/// <summary>
/// The sign-in providers are reached through the cloud, so the base address is the cloud's; the
/// Microsoft client id is the app configuration's.
/// </summary>
public class AuthProviderConfiguration : IAuthProviderConfiguration
{
    private readonly ICloudConfiguration _cloudConfiguration;
    private readonly IAppConfiguration _appConfiguration;

    public AuthProviderConfiguration(ICloudConfiguration cloudConfiguration, IAppConfiguration appConfiguration)
    {
        _cloudConfiguration = cloudConfiguration;
        _appConfiguration = appConfiguration;
    }

    public string MicrosoftClientId => _appConfiguration.MicrosoftClientId;

    public string BaseUrl => _cloudConfiguration.BaseUrl;
}
