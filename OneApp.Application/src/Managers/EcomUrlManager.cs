/*
 * Builds web-shop URLs: it resolves relative cart links against the configured web-app domain,
 * adds the country, appends the stored access token and scope when one exists, and marks the URL
 * as opened from the native app.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Strings.Constants;

namespace OneApp.Application.Managers;

public class EcomUrlManager : IEcomUrlManager
{
    private readonly IAccessTokenStorage _accessTokenStorage;
    private readonly IAppConfiguration _appConfiguration;

    public EcomUrlManager(IAccessTokenStorage accessTokenStorage,
        IAppConfiguration appConfiguration)
    {
        _accessTokenStorage = accessTokenStorage;
        _appConfiguration = appConfiguration;
    }

    /// <summary>
    /// The token block starts with "&amp;", so it expects a URL that already has a query string, as
    /// GetCartUrl provides. A blank token adds nothing.
    /// </summary>
    public string AppendAccessToken(string url, bool withTracking = true)
    {
        if (!string.IsNullOrWhiteSpace(_accessTokenStorage.AccessToken))
        {
            url = $@"{url}&accesstoken={_accessTokenStorage.AccessToken}&tokentype=Bearer&expiresin=1296000&scope={_appConfiguration.Scopes}";
        }

        if (!withTracking)
        {
            return url;
        }

        return AddTracking(url);
    }

    public string AddTracking(string url)
    {
        var questionMarkOrAmp = url.Contains("?") ? "&" : "?&";
        return url + questionMarkOrAmp + "isnativemobileapp=2";
    }

    public bool IsAbsoluteUrl(string url)
    {
        return !string.IsNullOrWhiteSpace(url) && (url.StartsWith("http://") || url.StartsWith("https://"));
    }

    public string GetCartUrl(string buttonActionUrl, string countryCode)
    {
        // Strips the Ecom marker first, then prefixes the domain only for relative links.
        var url = buttonActionUrl.Replace(EcomValues.Ecom, string.Empty);

        url = IsAbsoluteUrl(url) ? url : _appConfiguration.EcomWebAppDomain + "/" + url;
        url = AppendAccessToken(url + (url.Contains("?") ? "&" : "?") + "country=" + countryCode);

        return url;
    }
}
