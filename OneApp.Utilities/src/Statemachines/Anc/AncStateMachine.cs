using Stateless;

namespace OneApp.Utilities.Statemachines.Anc;

/// <summary>
/// ANC statemachine
/// </summary>
public class AncStateMachine
{
    /// <summary>
    /// A change counts as settled after 1000 ms.
    /// </summary>
    public const int DelayMillisec = 1000;

    /// <summary>
    /// Used for creating an instance of the statemachine
    /// </summary>
    /// <param name="initialState">Initial state of the statemachine</param>
    /// <returns>An ANC statemachine with its states and their transitions configured</returns>
    public static StateMachineWithTimeout<AncState, AncStateTrigger> Create(AncState initialState)
    {
        var sm = new StateMachineWithTimeout<AncState, AncStateTrigger>("AncStateMachine", initialState, TimeSpan.FromMilliseconds(DelayMillisec));

        // Turning on transparency from the fully off state also turns on ANC, because the only
        // state with transparency on has ANC on as well.
        sm.Configure(AncState.AncDisabledTransparencyDisabled)
            .Permit(AncStateTrigger.EnableAnc, AncState.AncEnabledTransparencyDisabled)
            .Permit(AncStateTrigger.EnableTransparency, AncState.AncEnabledTransparencyEnabled)
            .Ignore(AncStateTrigger.DisableTransparency)
            .Ignore(AncStateTrigger.DisableAnc);

        sm.Configure(AncState.AncEnabledTransparencyDisabled)
            .Permit(AncStateTrigger.DisableAnc, AncState.AncDisabledTransparencyDisabled)
            .Permit(AncStateTrigger.EnableTransparency, AncState.AncEnabledTransparencyEnabled)
            .Ignore(AncStateTrigger.DisableTransparency);

        // Disabling ANC also drops transparency; no state has transparency on with ANC off.
        sm.Configure(AncState.AncEnabledTransparencyEnabled)
            .Permit(AncStateTrigger.DisableTransparency, AncState.AncEnabledTransparencyDisabled)
            .Permit(AncStateTrigger.DisableAnc, AncState.AncDisabledTransparencyDisabled);

        return sm;
    }
}
