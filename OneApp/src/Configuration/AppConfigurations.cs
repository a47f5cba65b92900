using OneApp.Core.Interfaces;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Configuration;

namespace OneApp.Configuration;

/// <summary>
/// Builds the app configuration of the current build type. The addresses of outside services can
/// be set from outside through environment variables (ONEAPP_ECOM_API_BASE_URL,
/// ONEAPP_ECOM_WEB_APP_DOMAIN, ONEAPP_WECHAT_AUTH_URL, ONEAPP_CENTERCODE_URL, ONEAPP_JUKEBOX_URL,
/// ONEAPP_JUKEBOX_HUB_URL); without one a placeholder host is used.
/// </summary>
public static class AppConfigurations
{
    public const int DefaultLocalMediaServerPort = 8090;

    public static IAppConfiguration GetConfiguration()
    {
        return GetConfiguration(StaticBuildTypeManager.CurrentBuildType);
    }

    public static IAppConfiguration GetConfiguration(BuildTypes buildType)
    {
        bool isLive = buildType is BuildTypes.Live or BuildTypes.LiveInChina;
        var configuration = new AppConfiguration
        {
            AppEnvironment = isLive ? AppEnvironment.Live : buildType == BuildTypes.Debug ? AppEnvironment.Develop : AppEnvironment.Integration,
            AppCenterFeatures = AppCenterFeatures.None,
            PromptForAppStoreReview = isLive,
            LocalMediaServerPort = DefaultLocalMediaServerPort,
            EcomApiBaseUrl = CloudConfigurationBase.Setting("ONEAPP_ECOM_API_BASE_URL", "https://ecom-api.vendor.example"),
            EcomWebAppDomain = CloudConfigurationBase.Setting("ONEAPP_ECOM_WEB_APP_DOMAIN", "https://shop.vendor.example"),
            WeChatAuthUrl = CloudConfigurationBase.Setting("ONEAPP_WECHAT_AUTH_URL", "https://wechat-auth.example"),
            CenterCodeMozartUrl = CloudConfigurationBase.Setting("ONEAPP_CENTERCODE_URL", "https://centercode.example/api"),
            CenterCodeMozartAttachmentUrl = CloudConfigurationBase.Setting("ONEAPP_CENTERCODE_ATTACHMENT_URL", "https://centercode.example/attachments"),
            JukeboxUrl = CloudConfigurationBase.Setting("ONEAPP_JUKEBOX_URL", "https://jukebox.vendor.example"),
            JukeboxHubUrl = CloudConfigurationBase.Setting("ONEAPP_JUKEBOX_HUB_URL", "https://jukebox.vendor.example/hub"),
        };
        configuration.ThrowIfConfigurationInvalid();
        return configuration;
    }
}
