/*
 * Wi-Fi states; zero is WifiConnected, so an unset value reads connected.
 */
namespace OneApp.Core.Models.Networking
{
    public enum WifiStates
    {
        WifiConnected,
        NoWifiConnected,
        Available,
        Lost
    }
}
