namespace OneApp.Controls.AppControls;

/// <summary>
/// Date picker drawn without the platform's frame and underline (see its handler).
/// </summary>
public class CustomDatePicker : DatePicker
{
}
