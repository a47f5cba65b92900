/*
 * Handles deep-link redirects from an Android intent and returns a bool.
 */
using System.Threading.Tasks;
using Android.Content;

namespace OneApp.Platforms.Android.Interfaces;

public interface IDeepLinkingManager
{
    Task<bool> RedirectIfRequestedAsync(Context context, Intent intent, bool isTaskRoot);
}
