/*
 * Xbox connect states 0 to 4; ConnectingFailed and NotConnected are aliases.
 */
namespace OneApp.Core.Models.Product.Xbox;

public enum XboxConnectStatus
{
    Connected,
    Connecting,
    Failed,
    Disconnected,
    Unknown,
    ConnectingFailed = Failed,
    NotConnected = Disconnected
}
