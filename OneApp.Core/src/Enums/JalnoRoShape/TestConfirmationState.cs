namespace OneApp.Core.Enums.JalnoRoShape;

/// <summary>
/// Outcome of a speaker tile test the user confirmed.
/// </summary>
public enum TestConfirmationState
{
    Failed
}
