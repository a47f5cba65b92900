/*
 * App configuration: credentials and client ids for the sign-in providers, service endpoints and
 * keys, feature settings, a local media server port and the target environment. Only the three
 * Ecom values and CenterCodeMozartAPIKey have setters, so these are the only members the interface
 * lets callers change.
 */
using OneApp.Core.Models;

namespace OneApp.Core.Interfaces;

public interface IAppConfiguration
{
    string Username { get; }
    string Password { get; }
    string ClientId { get; }
    string ClientSecret { get; }
    string Scopes { get; }
    string AppCenterIdentifier { get; }
    string TuneInPartnerId { get; }
    string AppFeedbackEmail { get; }
    string ProductFeedbackEmail { get; }
    AppCenterFeatures AppCenterFeatures { get; }
    int LocalMediaServerPort { get; }
    string FacebookApplicationId { get; }
    string MicrosoftClientId { get; }
    string GoogleAppClientId { get; }
    string GoogleWebClientId { get; }
    AppEnvironment AppEnvironment { get; }
    bool PromptForAppStoreReview { get; }
    string MapApiKey { get; }
    string EcomApiBaseUrl { get; set; }
    string EcomApiSubscriptionKey { get; set; }
    string EcomWebAppDomain { get; set; }
    string WeChatApplicationId { get; }
    string WeChatApplicationSecret { get; }
    string WeChatAuthUrl { get; }
    string WeChatUniversalLink { get; }
    string CenterCodeMozartUrl { get; }
    string CenterCodeMozartAttachmentUrl { get; }
    string CenterCodeMozartAPIKey { get; set; }
    string CenterCodeMozartFeedbackKey { get; }
    string JukeboxUrl { get; }
    string JukeboxHubUrl { get; }
    /// <summary>
    /// Reports an invalid configuration by throwing rather than by returning a result.
    /// </summary>
    void ThrowIfConfigurationInvalid();
}
