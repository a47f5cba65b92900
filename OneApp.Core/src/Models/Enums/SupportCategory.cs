/*
 * Support article categories; PC is the only alias and shares the value of Pc, while Support and
 * Supports, and GestureControls and GestureControl, are separate values.
 */
namespace OneApp.Core.Models.Enums;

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
  NoCategoryTitle,
  Anywhere,
  Calranex950DE80And85,
  Connection,
  DailyUse,
  General,
  GestureControl,
  None,
  Playstation,
  ProductGuide,
  StartHere,
  Supports,
  Troubleshooting,
  UsbCable,
  UserInterface,
  PC = Pc
}
