/*
 * Builds shop URLs: appends an access token or tracking, tests for absolute URLs, and forms a cart
 * URL for a country code.
 */
namespace OneApp.Application.Interfaces.Managers;

public interface IEcomUrlManager
{
    string AppendAccessToken(string url, bool withTracking = true);

    string AddTracking(string url);

    bool IsAbsoluteUrl(string url);

    string GetCartUrl(string buttonActionUrl, string countryCode);
}
