namespace OneApp.Core.Models.Common;

/// <summary>
/// Background gradient styles.
/// </summary>
public enum GradientType
{
  None,
  HalfScreen,
  FullScreen,

  /// <summary>
  ///   The color in the other end of the gradient are based on the product setup state, when a product setup has still not
  ///   completed.
  /// </summary>
  NotDone,

  /// <summary>
  ///   The color in the other end of the gradient are based on the product setup state, when a product setup has completed.
  /// </summary>
  Done,
  AlbumPrimaryCrt,
  SideMenuDefault
}
