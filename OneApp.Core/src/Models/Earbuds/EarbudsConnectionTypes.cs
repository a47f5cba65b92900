namespace OneApp.Core.Models.Earbuds;

/// <summary>
/// Which earbuds are connected; Charging is used when they dropped off because the case was closed.
/// </summary>
public enum EarbudsConnectionTypes
{
  Unknown,
  Left,
  Right,
  Both,

  /// <summary>
  ///   Only value introduced only so APP can know the device was disconnect due to case was closed.
  /// </summary>
  Charging,

  None,

  Case,

  PlayEX,

  TwsBleConnected,

  SingleLeft = Left,

  SingleRight = Right,

  LeftAndRight = Both,

  Earbuds = Both,

  TwsConnected = Both,
}
