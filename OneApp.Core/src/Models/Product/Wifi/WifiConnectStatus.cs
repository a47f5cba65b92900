/*
 * Wi-Fi connect results: Success 0, Failed 1, WrongPassword 2.
 */
namespace OneApp.Core.Models.Product.Wifi
{
    public enum WifiConnectStatus
    {
        Success,
        Failed,
        WrongPassword
    }
}
