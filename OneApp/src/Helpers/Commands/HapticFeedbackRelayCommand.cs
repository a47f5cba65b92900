namespace OneApp.Helpers.Commands;

/// <summary>
/// Every execution performs a click haptic before running the action, so feedback still occurs if
/// the action throws.
/// </summary>
public class HapticFeedbackRelayCommand : Command
{
    /// <summary>
    /// Creates a haptic feedback command.
    /// Note: Imperceptible if Android Vibrate Settings are set to Off.
    /// </summary>
    public HapticFeedbackRelayCommand(Action execute) : base(() =>
        {
            HapticFeedback.Perform(HapticFeedbackType.Click);
            execute();
        })
    {

    }
}
