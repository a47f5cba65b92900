namespace OneApp.Core.Models.Enums;

/// <summary>
/// Where a setup flow was started, which affects how it behaves.
/// </summary>
public enum SetupStartType
{
  FromProductSetupSelector,
  FromSettings,
  FromReSetup,
  FromPeerPairingCaseUpdate,
  FromGoogleHome,
  FromBeacon,
  FromHome,
  FromHomePair,
  FromProductControl,
  Initial,
  OnlySoftwareUpdate
}
