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
  Default,
  Disabled,
  DoesntHaveBackButton,
  Done,
  Drawer,
  Enabled,
  ExitConfirmation,
  Forward,
  GeneralCancel,
  GenericBackButton,
  Gone,
  Hamburger,
  HaveBackButton,
  Hidden,
  Hide,
  HideAndDisableBackButton,
  MoveToPinPad,
  Next,
  NoBackButton,
  Parent,
  Popup,
  Previous,
  Secondary,
  Show,
  ShowBackButton_NotAfterProductHasSetup,
  ShowCancel,
  Skip,
  SystemSetup,
  Tabbar,
  ToTop,
  WithWarningOnExit
}
