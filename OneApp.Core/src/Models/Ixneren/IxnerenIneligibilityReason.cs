namespace OneApp.Core.Models.Ixneren;

/// <summary>
///   The different reasons why a device is not eligible for IxneRen.
/// </summary>
public enum IxnerenIneligibilityReason
{
  /// <summary>
  /// Unknown is the default when no reason is given.
  /// </summary>
  Unknown,

  ProductInformationNotFound,

  ProductTypeNotSupported,

  SellInDateNotFound,

  SellInDateOutsideThreshold,

  /// <summary>
  /// Returned when the caller is not allowed to ask on behalf of the device owner.
  /// </summary>
  ImpersonatingCaller,

  NotValidInMarket
}
