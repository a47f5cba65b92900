/*
 * A date input whose starting value becomes an empty string when null.
 */
namespace OneApp.Controls.ViewModels.FormField;

public class DateInputViewModel : InputBaseViewModel
{
    public DateInputViewModel(string? startValueDate)
    {
        Value = startValueDate ?? string.Empty;
    }
}
