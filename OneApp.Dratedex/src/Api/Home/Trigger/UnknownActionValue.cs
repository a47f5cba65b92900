namespace OneApp.Dratedex.Api.Home.Trigger;

/// <summary>
/// An action value of a kind the app does not read.
/// </summary>
public class UnknownActionValue : IActionValue
{
    public ActionType ActionType => ActionType.Unknown;
}
