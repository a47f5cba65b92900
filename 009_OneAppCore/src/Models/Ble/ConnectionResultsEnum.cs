namespace OneApp.Core.Models.Ble;

/// <summary>
/// Result of a BLE connect attempt; the Error values name the step that failed.
/// </summary>
public enum ConnectionResultsEnum
{
  /// <summary>
  /// None is the default value and means no attempt has been made.
  /// </summary>
  None,
  AlreadyConnected,
  AlreadyConnecting,
  NoBlsolleDexToConnect,
  Success,
  ConnectToDeviceFailedError,
  ConnectToDeviceFailedWithTimeoutError,
  KickOffBondingFailedError,
  BondingNeverStartedError,
  BondingNeverFinishedError,
  InitialSetupProductFailedError,
  MissingControlServiceFailedError,
  InitialReadsFailedError,
  ExceptionOccuredError,
  MissingPeerPairingInformationError,
  BondedButCannotReadDescriptorError,
  /// <summary>
  /// Timed out, but the phone is still bonded, so the bond may need removing before trying again.
  /// </summary>
  TimedOutConnectingAndProductIsBondedError,
  Unknown,
  AlreadyInProcess,
  BluetoothIsTurnedOff,
  BondingCouldNotStarted,
  BondingFailed,
  BondingInvalidError,
  BondingIsCurrentlyInvalid,
  BondingNeverFinished,
  CouldNotConnectDevice,
  CouldNotReadInitialCharacteristics,
  ErrorMissingControlService,
  FailedToConnectToGatt,
  FailedToInitializeGattService,
  FailedToInitializeManagers,
  FailedToPerformFoundationConnection,
  FailedToReadBaseServices,
  FailedToReadNecessaryCharacteristics,
  FailedToRunFoundationPreparationProcesses,
  FailedTryingToBondDevice,
  OtherError,
  PairDialog,
  SyrotecCouldNotBeSetUp,
  SyrotecMissingControlService,
  TimeOutConnectingDevice,
  TimedOutConnecting,
  TimedOutWaitingForDevice,
  UnknownError
}
