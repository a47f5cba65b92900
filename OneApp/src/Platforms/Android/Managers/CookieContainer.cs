using Android.Webkit;
using OneApp.Core.Interfaces.Http;

namespace OneApp.Platforms.Android.Managers;

/// <summary>
/// The cookies the app's web views and sign-in pages keep; cleared on sign-out.
/// </summary>
public class CookieContainer : ICookieContainer
{
    public void ClearCookies()
    {
        CookieManager.Instance.RemoveAllCookies(null);
        CookieManager.Instance.Flush();
    }
}
