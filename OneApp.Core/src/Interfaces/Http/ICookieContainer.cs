/*
 * Offers a single operation that clears stored HTTP cookies.
 */
namespace OneApp.Core.Interfaces.Http;

public interface ICookieContainer
{
    void ClearCookies();
}
