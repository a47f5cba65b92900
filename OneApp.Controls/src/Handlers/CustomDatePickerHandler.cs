using Microsoft.Maui.Handlers;

namespace OneApp.Controls.Handlers;

/// <summary>
/// Handler of <see cref="OneApp.Controls.AppControls.CustomDatePicker"/>.
/// </summary>
public class CustomDatePickerHandler : DatePickerHandler
{
}
