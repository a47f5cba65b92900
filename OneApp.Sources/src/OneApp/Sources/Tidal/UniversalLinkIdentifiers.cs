/*
 * Holds link constants: the sign-in redirect URL that TidalSignInProvider passes as redirect_uri,
 * a campaign-completion redirect, and two scheme-less app links.
 */
using OneApp.Sources.Tidal.Constants;

namespace OneApp.Sources.Tidal;

public static class UniversalLinkIdentifiers
{
    public const string TidalRedirectUrl = "https://cloud.vendor.example/applinks/tidal/signedin";
    public const string TidalCampaignRedirectUrl = "https://cloud.vendor.example/applinks/tidal/signup/campaign/completed";

    public static readonly string ChooseDealerDeepLinkURI = "cloud.vendor.example/manage/preferred-dealer";
    
    public static readonly string WeChatAppLink = "cloud.vendor.example/wechat";
}
