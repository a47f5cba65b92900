using Microsoft.Maui.Handlers;

namespace OneApp.Platforms.Android.Handlers
{
    /// <summary>
    /// Handler of the app's switches (registered for every Switch on Android).
    /// </summary>
    public class CustomSwitchHandler : SwitchHandler
    {
    }
}
