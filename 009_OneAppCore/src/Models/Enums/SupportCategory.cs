namespace OneApp.Core.Models.Enums;

/// <summary>
/// Groups of support topics; NoCategoryTitle puts items in a group shown without a heading.
/// </summary>
public enum SupportCategory
{
  GettingStarted,
  Xbox,
  Pc,
  NiceToKnow,
  Support,
  SpecificProductSettings,
  StandardProductSettings,
  SpecialItems,
  UserInterfaceOverview,
  Connectivity,
  GestureControls,
  NoCategoryTitle
}
