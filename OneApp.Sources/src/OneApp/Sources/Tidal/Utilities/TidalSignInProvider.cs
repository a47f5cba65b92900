using System.Buffers.Text;
using System.Security.Cryptography;
using System.Text;
using OneApp.Core.Interfaces.Managers;
using OneApp.Sources.Tidal.Constants;

namespace OneApp.Sources.Tidal.Utilities;

/// <summary>
/// Builds the Tidal login URL for the app's sign-in flow.
/// </summary>
public class TidalSignInProvider
{
    /// <summary>
    /// The PKCE code verifier of the latest sign-in URL, new with each one; the code that sign-in
    /// returns is exchanged with it.
    /// </summary>
    internal static string CodeVerifier { get; private set; }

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
    /// Values are inserted without URL encoding, so they must already be URL-safe. Each read starts
    /// a new sign-in attempt with a new code verifier.
    /// </summary>
    public string SignInUrl => $"{TidalApiUrls.LoginBaseUrl}" + 
                               $"?client_id={TidalConstants.TidalClientId}&code_challenge={NewCodeChallenge()}&code_challenge_method={CodeChallengeMethod}&lang={_languageCode}&redirect_uri={UniversalLinkIdentifiers.TidalRedirectUrl}&geo={Geo}&campaignId={CampaignId}&response_type={ResponseType}";

    private static string NewCodeChallenge()
    {
        CodeVerifier = Base64Url.EncodeToString(RandomNumberGenerator.GetBytes(32));
        return Base64Url.EncodeToString(SHA256.HashData(Encoding.ASCII.GetBytes(CodeVerifier)));
    }
}
