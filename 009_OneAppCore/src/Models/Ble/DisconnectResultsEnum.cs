namespace OneApp.Core.Models.Ble;

/// <summary>
/// Result of a BLE disconnect; AlreadyDisconnected counts as the goal reached.
/// </summary>
public enum DisconnectResultsEnum
{
  Unknown,
  NoDeviceToDisconnect,
  AlreadyDisconnecting,
  AlreadyDisconnected,
  DisconnectedSuccessfully,
  StillConnectedAfterDisconnectionError,
  ErrorOccuredDuringDisconnection,
  ActualDisconnectionOfProductNotPerformed,
  AlreadyDonnnecting,
  DisconnectionFailed,
  DisconnectionHandled,
  MissingCoreBlsolleDex
}
