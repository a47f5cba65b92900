using OneApp.Utilities.Statemachines.Anc;
using OneApp.Utilities.Statemachines.Network;
using OneApp.Utilities.Statemachines.Onboarding;

namespace OneApp.Utilities.Statemachines;

/// <summary>
/// Helper class for making instances of statemachines
/// </summary>
public static class StateMachineFactory
{
    /// <summary>
    /// Creates and configures the network service statemachine
    /// </summary>
    public static StateMachineWithTimeout<NetworkState, NetworkTrigger> CreateNetworkServiceStateMachine()
    {
        return NetworkStateMachine.Create();
    }

    /// <summary>
    /// Creates and configures the onboarding statemachine
    /// </summary>
    /// <param name="initialState">The initial state of the statemachine</param>
    public static StateMachineWithTimeout<OnboardingState, OnboardingStateTrigger> CreateOnboardingStateMachine(OnboardingState initialState)
    {
        return OnboardingStateMachine.Create(initialState);
    }

    /// <summary>
    /// Creates and configures the ANC statemachine
    /// </summary>
    /// <param name="initialState">The initialstate of the statemachine</param>
    public static StateMachineWithTimeout<AncState, AncStateTrigger> CreateAncStateMachine(AncState initialState)
    {
        return AncStateMachine.Create(initialState);
    }
}
