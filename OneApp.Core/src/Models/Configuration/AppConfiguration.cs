/*
 * Holds the app's settings as writable properties: client credentials, service identifiers,
 * feedback addresses, endpoint URLs and feature switches. ThrowIfConfigurationInvalid checks only
 * some of the string settings. Username, Password, the port and every WeChat, Google, Microsoft
 * and Jukebox value are never checked.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;

namespace OneApp.Core.Models.Configuration;

public class AppConfiguration : IAppConfiguration
{
    public string ClientId { get; set; }
    public string ClientSecret { get; set; }
    public string Scopes { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public string AppCenterIdentifier { get; set; }
    public string TuneInPartnerId { get; set; }
    public string AppFeedbackEmail { get; set; }
    public string ProductFeedbackEmail { get; set; }
    public int LocalMediaServerPort { get; set; }
    public string FacebookApplicationId { get; set; }
    public string MicrosoftClientId { get; set; }
    public string GoogleAppClientId { get; set; }
    public string GoogleWebClientId { get; set; }
    public AppEnvironment AppEnvironment { get; set; }
    public bool PromptForAppStoreReview { get; set; }
    public AppCenterFeatures AppCenterFeatures { get; set; }
    public string MapApiKey { get; set; }
    public string EcomApiBaseUrl { get; set; }
    public string EcomApiSubscriptionKey { get; set; }
    public string EcomWebAppDomain { get; set; }
    public string WeChatApplicationId { get; set; }
    public string WeChatApplicationSecret { get; set; }
    public string WeChatAuthUrl { get; set; }
    public string WeChatUniversalLink { get; set; }
    public string CenterCodeMozartUrl { get; set; }
    public string CenterCodeMozartAPIKey { get; set; }
    public string CenterCodeMozartAttachmentUrl { get; set; }
    public string CenterCodeMozartFeedbackKey { get; set; }
    public string JukeboxUrl { get; set; }
    public string JukeboxHubUrl { get; set; }

    public void ThrowIfConfigurationInvalid()
    {
        // Each check runs only when the value is not null, so an unset setting passes and only an
        // assigned value reaches ThrowIfParameterIsNullOrWhiteSpace, with the property name as its
        // argument. The checks run in this fixed order, so if one throws, the settings after it
        // are not checked.
        if (ClientId != null)
        {
            ClientId.ThrowIfParameterIsNullOrWhiteSpace(nameof(ClientId));
        }
        if (ClientSecret != null)
        {
            ClientSecret.ThrowIfParameterIsNullOrWhiteSpace(nameof(ClientSecret));
        }
        if (Scopes != null)
        {
            Scopes.ThrowIfParameterIsNullOrWhiteSpace(nameof(Scopes));
        }
        if (TuneInPartnerId != null)
        {
            TuneInPartnerId.ThrowIfParameterIsNullOrWhiteSpace(nameof(TuneInPartnerId));
        }
        if (AppFeedbackEmail != null)
        {
            AppFeedbackEmail.ThrowIfParameterIsNullOrWhiteSpace(nameof(AppFeedbackEmail));
        }
        if (ProductFeedbackEmail != null)
        {
            ProductFeedbackEmail.ThrowIfParameterIsNullOrWhiteSpace(nameof(ProductFeedbackEmail));
        }
        if (EcomApiBaseUrl != null)
        {
            EcomApiBaseUrl.ThrowIfParameterIsNullOrWhiteSpace(nameof(EcomApiBaseUrl));
        }
        if (EcomApiSubscriptionKey != null)
        {
            EcomApiSubscriptionKey.ThrowIfParameterIsNullOrWhiteSpace(nameof(EcomApiSubscriptionKey));
        }
        if (EcomWebAppDomain != null)
        {
            EcomWebAppDomain.ThrowIfParameterIsNullOrWhiteSpace(nameof(EcomWebAppDomain));
        }
    }
}
