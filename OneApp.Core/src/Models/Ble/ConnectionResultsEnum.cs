/*
 * Results of a BLE connection attempt: success, the already-connected and already-connecting
 * cases, and a set of named failure reasons, with None as the default zero value.
 */
namespace OneApp.Core.Models.Ble;

public enum ConnectionResultsEnum
{
  None,
  AlreadyConnected,
  AlreadyConnecting,
  NoBleProductToConnect,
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
  TimedOutConnectingAndProductIsBondedError,
  /// <summary>
  /// Unknown and UnknownError are separate values, not aliases of each other.
  /// </summary>
  Unknown,
  BluetoothIsTurnedOff,
  BondingInvalidError,
  FailedToInitializeGattService,
  FailedToInitializeManagers,
  FailedToPerformFoundationConnection,
  FailedToReadBaseServices,
  FailedToRunFoundationPreparationProcesses,
  PairDialog,
  UnknownError,
  /// <summary>
  /// From here on the members are aliases, so several names map to one result: TimedOutConnecting
  /// and TimeOutConnectingDevice both equal ConnectToDeviceFailedWithTimeoutError, and
  /// TimedOutWaitingForDevice equals NoBleProductToConnect. A switch can use only one name for each
  /// value.
  /// </summary>
  AlreadyInProcess = AlreadyConnecting,
  TimedOutWaitingForDevice = NoBleProductToConnect,
  CouldNotConnectDevice = ConnectToDeviceFailedError,
  FailedToConnectToGatt = ConnectToDeviceFailedError,
  TimeOutConnectingDevice = ConnectToDeviceFailedWithTimeoutError,
  TimedOutConnecting = ConnectToDeviceFailedWithTimeoutError,
  BondingFailed = KickOffBondingFailedError,
  FailedTryingToBondDevice = KickOffBondingFailedError,
  BondingCouldNotStarted = BondingNeverStartedError,
  BondingNeverFinished = BondingNeverFinishedError,
  SyrotecCouldNotBeSetUp = InitialSetupProductFailedError,
  SyrotecMissingControlService = MissingControlServiceFailedError,
  ErrorMissingControlService = MissingControlServiceFailedError,
  CouldNotReadInitialCharacteristics = InitialReadsFailedError,
  FailedToReadNecessaryCharacteristics = InitialReadsFailedError,
  OtherError = ExceptionOccuredError,
  BondingIsCurrentlyInvalid = BondingInvalidError
}
