namespace OneApp.Application.Navigation;

/// <summary>
/// How a page leaves when the user is done with it, for callers that go back by intent rather than
/// by a number of levels.
/// </summary>
public enum NavigationStrategyType
{
    /// <summary>
    /// Closes a setup page that was pushed on the current stack, returning to the page that opened
    /// it.
    /// </summary>
    ModalOnboardingCloseSetup,
}
