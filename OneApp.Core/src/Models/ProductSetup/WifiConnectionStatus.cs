/*
 * Wi-Fi connection states 0 to 7; None, Searching and WrongPassword alias Idle,
 * SearchingForProduct and PasswordIncorrect.
 */
namespace OneApp.Core.Models.ProductSetup;
public enum WifiConnectionStatus
{
    Idle,
    Connecting,
    Connected,
    Disconnected,
    PasswordIncorrect,
    NetworkNotFound,
    JsonError,
    SearchingForProduct,
    None = Idle,
    Searching = SearchingForProduct,
    WrongPassword = PasswordIncorrect
}
