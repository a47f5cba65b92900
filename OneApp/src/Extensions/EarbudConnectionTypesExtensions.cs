/*
 * Combines the earbud connection type with the case battery reading into one connected-elements
 * state.
 */
using OneApp.Core.Interfaces.ProductControl.Battery;
using OneApp.Core.Models.Earbuds;
using OneApp.Core.Models.Product.Power;

namespace OneApp.Extensions;

public static class EarbudConnectionTypesExtensions
{
    public static EarbudElementsConnectedStatesEnum GetConnectedElementsState(
        this EarbudsConnectionTypes currentEarbudsConnectionType,
        BatteryInfo caseBatteryInfo)
    {
        // The case counts as connected only when the battery level is above zero. A null battery
        // info makes the lifted comparison false, so the case is treated as lost.
        var isCaseConnected = caseBatteryInfo?.BatteryLevel > 0;

        // When the connection type is Case but the case is not connected, the result is
        // NoConnection, as it is for any type not listed.
        return currentEarbudsConnectionType switch
        {
            EarbudsConnectionTypes.LeftAndRight when isCaseConnected =>
                EarbudElementsConnectedStatesEnum.EarbudsAndCaseConnected,

            EarbudsConnectionTypes.LeftAndRight when !isCaseConnected =>
                EarbudElementsConnectedStatesEnum.EarbudsConnectedCaseLost,

            EarbudsConnectionTypes.Right when isCaseConnected =>
                EarbudElementsConnectedStatesEnum.RightEarbudAndCaseConnected,

            EarbudsConnectionTypes.Right when !isCaseConnected =>
                EarbudElementsConnectedStatesEnum.RightEarBudConnectedCaseLost,

            EarbudsConnectionTypes.Left when isCaseConnected =>
                EarbudElementsConnectedStatesEnum.LeftEarBudAndCaseConnected,

            EarbudsConnectionTypes.Left when !isCaseConnected =>
                EarbudElementsConnectedStatesEnum.LeftEarBudConnectedCaseLost,

            EarbudsConnectionTypes.Case when isCaseConnected =>
                EarbudElementsConnectedStatesEnum.CaseConnected,

            _ => EarbudElementsConnectedStatesEnum.NoConnection
        };
    }
}
