/*
 * Enums for which earbud parts are connected and for what kind of battery data a product supports.
 */
namespace OneApp.Core.Interfaces.ProductControl.Battery;

public enum EarbudElementsConnectedStatesEnum
{
  Unknown,
  CaseOnly,
  CaseAndLeftBud,
  CaseAndRightBud,
  CaseAndBuds,
  LeftBudOnly,
  RightBudOnly,
  BothBudsOnly,
  CaseAndBudsCharging,
  /// <summary>
  /// From here on the members are aliases that reuse earlier values, so CaseConnected equals
  /// CaseOnly, and a switch cannot list both names as separate cases.
  /// </summary>
  CaseConnected = CaseOnly,
  EarbudsAndCaseConnected = CaseAndBuds,
  EarbudsConnectedCaseLost = BothBudsOnly,
  LeftEarBudAndCaseConnected = CaseAndLeftBud,
  LeftEarBudConnectedCaseLost = LeftBudOnly,
  NoConnection = Unknown,
  RightEarBudConnectedCaseLost = RightBudOnly,
  RightEarbudAndCaseConnected = CaseAndRightBud
}

public enum SupportedBatteryTypesEnum
{
  NoBattery,
  PercentagesOnly,
  TimeRemaining,
  None = NoBattery,
  BatteryIcon = PercentagesOnly,
  Icons = TimeRemaining
}
