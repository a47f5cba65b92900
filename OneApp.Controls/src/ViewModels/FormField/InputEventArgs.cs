/*
 * Carries an input's value before and after a change; either may be null.
 */
namespace OneApp.Controls.ViewModels.FormField;

public class InputEventArgs : EventArgs
{
    public InputEventArgs(string? oldValue, string? newValue)
    {
        OldValue = oldValue;
        NewValue = newValue;
    }

    public string? OldValue { get; }
    public string? NewValue { get; }
}
