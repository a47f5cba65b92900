using Microsoft.Maui.Handlers;

namespace OneApp.Platforms.Android.Handlers
{
    /// <summary>
    /// Handler of the app's radio buttons (registered for every RadioButton on Android).
    /// </summary>
    public class CustomRadioButtonHandler : RadioButtonHandler
    {
    }
}
