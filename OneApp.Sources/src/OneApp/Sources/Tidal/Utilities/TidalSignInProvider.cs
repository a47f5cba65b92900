using OneApp.Core.Interfaces.Managers;
using OneApp.Sources.Tidal.Constants;

namespace OneApp.Sources.Tidal.Utilities;

/// <summary>
/// Builds the Tidal login URL for the app's sign-in flow.
/// </summary>
public class TidalSignInProvider
{
    /// <summary>
    /// A fixed PKCE challenge, so the matching code verifier must be the one used when exchanging
    /// the code.
    /// </summary>
    private const string CodeChallenge = "pvfjBn274q90gtO1iM5sUCMDmKS6EaBWwHOuLeWnxH8";
    private const string CodeChallengeMethod = "S256";
    private const string Geo = "DL";
    private const string CampaignId = "default";
    private const string ResponseType = "code";
    private readonly string _languageCode;

    /// <summary>
    /// Language is read once at construction; a missing ContactInfo leaves lang empty in the URL.
    /// </summary>
    public TidalSignInProvider(IAccountManager accountManager)
    {
        _languageCode = accountManager.GetAccount().ContactInfo?.Language;
    }

    /// <summary>
    /// Values are inserted without URL encoding, so they must already be URL-safe.
    /// </summary>
    public string SignInUrl => $"{TidalApiUrls.LoginBaseUrl}" + 
                               $"?client_id={TidalConstants.TidalClientId}&code_challenge={CodeChallenge}&code_challenge_method={CodeChallengeMethod}&lang={_languageCode}&redirect_uri={UniversalLinkIdentifiers.TidalRedirectUrl}&geo={Geo}&campaignId={CampaignId}&response_type={ResponseType}";
}
