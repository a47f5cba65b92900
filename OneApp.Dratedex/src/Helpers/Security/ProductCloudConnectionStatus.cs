/*
 * Cloud connection states; NotYetSetup is an alias equal to NotConnected.
 */
namespace OneApp.Dratedex.Helpers.Security;

public enum ProductCloudConnectionStatus
{
  Unknown,
  NotSupported,
  NotConnected,
  Connected,
  ConnectedToOtherCloud,
  ConnectionError,
  Connecting,
  NotYetSetup = NotConnected
}
