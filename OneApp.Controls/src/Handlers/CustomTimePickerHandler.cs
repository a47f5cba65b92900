using Microsoft.Maui.Handlers;

namespace OneApp.Controls.Handlers;

/// <summary>
/// Handler of the app's time pickers (registered for every TimePicker).
/// </summary>
public class CustomTimePickerHandler : TimePickerHandler
{
}
