namespace OneApp.Core.Models.Enums;

/// <summary>
///   Types of back buttons.
/// </summary>
public enum BackButtonTypesEnum
{
  /// <summary>
  ///   Normal back button
  /// </summary>
  Back,

  /// <summary>
  ///   Close button used on some pages as root on the navigation stack.
  /// </summary>
  Close,

  /// <summary>
  ///   Combination of two back buttons on the same page. Normal as left icon, close on the right side.
  /// </summary>
  CloseBack,

  /// <summary>
  ///   No back buttons.
  /// </summary>
  None,

  /// <summary>
  /// CloseModular and NormalBack are further button styles chosen by the page.
  /// </summary>
  CloseModular,

  NormalBack,
  BackArrow,
  BackToBeosPairing,
  Cancel,
  CancelAndBack,
  Chevron,
  ClosePage,
  Done,
  Drawer,
  ExitConfirmation,
  Forward,
  GeneralCancel,
  GenericBackButton,
  Hamburger,
  MoveToPinPad,
  Next,
  Parent,
  Popup,
  Previous,
  Secondary,
  ShowBackButton_NotAfterProductHasSetup,
  ShowCancel,
  Skip,
  SystemSetup,
  Tabbar,
  ToTop,
  WithWarningOnExit,
  Default = Back,
  Enabled = Back,
  HaveBackButton = Back,
  Show = Back,
  Disabled = None,
  Hidden = None,
  Gone = None,
  Hide = None,
  NoBackButton = None,
  DoesntHaveBackButton = None,
  HideAndDisableBackButton = None
}
