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
  Activation,
  Automatic,
  CalledFromSettingsMenuPage,
  ConnectOnLaunch,
  ConnectedSpeaker,
  Dashboard,
  Demo,
  FirstTime,
  FirstTimeStartUpFlow,
  FromConnectActivation,
  FromConnectActivationSettings,
  FromGvaProposal,
  FromSetup,
  FtsSetup,
  FtsUpdate,
  Manual,
  MissingProofOfOwnership,
  New,
  Normal,
  OTA,
  OnlySoftwareUpdateOnly1Earbud,
  PostSetup,
  ProductAdd,
  ProductPair,
  Reconfigure,
  Regrouping,
  SelectPlaceScreenCalledFlow,
  StandardSetup,
  Transfer,
  TransferOwnership,
  Troubleshooting,
  V2Migration,
  Selector = FromProductSetupSelector,
  ProductAddition = FromProductSetupSelector,
  // The start every settings flow is given (ProductSetupInitializer's settings flows).
  OnlySoftwareUpdate = FromSettings,
  ChangeSettings = FromSettings,
  FromSpeakerLinkSettings = FromSettings,
  // The connected speakers from the sound settings and the listening positions' settings page.
  NormalSetup = FromSettings,
  Main = FromSettings,
  // The stereo pair's tasks run only when started from the product's settings (else first-time setup is in progress).
  First = OnlySoftwareUpdate,
  FactorySetup = OnlySoftwareUpdate,
  ProductResetting = FromReSetup,
  LocalProductControl = FromProductControl
}
