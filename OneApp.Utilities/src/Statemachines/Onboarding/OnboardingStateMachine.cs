namespace OneApp.Utilities.Statemachines.Onboarding;

/// <summary>
/// Statemachine controlling the onboarding events
/// </summary>
public class OnboardingStateMachine
{
    /// <summary>
    /// A state counts as stable after 1 second without a transition.
    /// </summary>
    private const double OnboardingStatemachineDelaySec = 1;

    /// <summary>
    /// Used for creating an instance of the statemachine
    /// </summary>
    /// <param name="initialState">Initial state of the statemachine</param>
    /// <returns>An OnboardingStateMachine with its states and their transitions configured</returns>
    public static StateMachineWithTimeout<OnboardingState, OnboardingStateTrigger> Create(OnboardingState initialState)
    {
        var res = new StateMachineWithTimeout<OnboardingState, OnboardingStateTrigger>("OnboardingStateMachine", initialState, TimeSpan.FromSeconds(OnboardingStatemachineDelaySec));

        // Only the triggers permitted below are valid; any other trigger goes to the
        // unhandled-trigger handler and the state stays the same.
        res.Configure(OnboardingState.NoProduct)
            .Permit(OnboardingStateTrigger.FirstConnectedAudioProductAdded, OnboardingState.ConnectedAudioProduct)
            .Permit(OnboardingStateTrigger.FirstNonConnectedAudioProductAdded, OnboardingState.NonConnectedAudioProduct);

        // Losing the last connected product moves to the non-connected state, and losing every
        // product goes back to NoProduct.
        res.Configure(OnboardingState.ConnectedAudioProduct)
            .Permit(OnboardingStateTrigger.LastConnectedProductRemoved, OnboardingState.NonConnectedAudioProduct)
            .Permit(OnboardingStateTrigger.LastProductRemoved, OnboardingState.NoProduct);

        // No trigger for adding a second non-connected product is configured here; firing it is
        // handled as an unhandled trigger.
        res.Configure(OnboardingState.NonConnectedAudioProduct)
            .Permit(OnboardingStateTrigger.FirstConnectedAudioProductAdded, OnboardingState.ConnectedAudioProduct)
            .Permit(OnboardingStateTrigger.LastProductRemoved, OnboardingState.NoProduct);

        return res;
    }
}
