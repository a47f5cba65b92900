namespace OneApp.Core.Models.Enums;

/// <summary>
///   The different cases of secure connection status.
/// </summary>
public enum CaseSecureConnectionStatusEnum
{
  /// <summary>
  /// Unknown is the default until the status is read.
  /// </summary>
  Unknown,

  /// <summary>
  ///   Case unecure on the authentication uuid.
  ///   This means the case was not bonded, witch forces a case update.
  /// </summary>
  NotAvailable,

  /// <summary>
  ///   Bonding window open. This forces the case to be peerpaired with the selected buds.
  /// </summary>
  BondingWindowOpen,

  /// <summary>
  ///   No new case reported from the buds.
  ///   This ignores bonding requirements when new buds are bonded with an old case.
  /// </summary>
  NoCaseAvailable,
  Unkown = Unknown,
  Idle = NotAvailable,
  WindowStarted = BondingWindowOpen,
  CaseNotPresent = NoCaseAvailable,
  Authenticated = BondingWindowOpen
}
