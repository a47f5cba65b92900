/*
 * Results of a disconnect attempt; every member after ErrorOccuredDuringDisconnection is an alias,
 * so, for example, DisconnectionHandled equals DisconnectedSuccessfully.
 */
namespace OneApp.Core.Models.Ble;

public enum DisconnectResultsEnum
{
  Unknown,
  NoDeviceToDisconnect,
  AlreadyDisconnecting,
  AlreadyDisconnected,
  DisconnectedSuccessfully,
  StillConnectedAfterDisconnectionError,
  ErrorOccuredDuringDisconnection,
  AlreadyDonnnecting = AlreadyDisconnecting,
  MissingCoreBleProduct = NoDeviceToDisconnect,
  ActualDisconnectionOfProductNotPerformed = StillConnectedAfterDisconnectionError,
  DisconnectionHandled = DisconnectedSuccessfully,
  DisconnectionFailed = ErrorOccuredDuringDisconnection
}
