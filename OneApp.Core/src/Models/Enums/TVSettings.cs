namespace OneApp.Core.Models.Enums;

/// <summary>
///   Enum representing different TV volume settings
/// </summary>
public enum TVSettings
{
  /// <summary>
  /// TV speaker link options; None is last, so the default value is PowerLinkLeft.
  /// </summary>
  PowerLinkLeft,
  PowerLinkRight,
  WirelessPowerLink,
  None,
  Wireless
}
