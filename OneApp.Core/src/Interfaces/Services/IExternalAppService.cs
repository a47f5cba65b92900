/*
 * Contract for leaving the app: it launches music, assistant and map apps, a store page, system
 * settings screens, the dialer and email.
 */
namespace OneApp.Core.Interfaces.Services;

public interface IExternalAppService
{
  bool IsSpotifyInstalled();

  void OpenApp(KeyValuePair<string, string> appIdentifier);

  void OpenSpotifyApp();

  void OpenTidalApp();

  void OpenDeezerApp();

  void OpenBelreRaInStore();

  /// <summary>
  /// The launchers from here down to the Alexa one return a task with a bool result instead of
  /// returning nothing.
  /// </summary>
  Task<bool> OpenAppGoogleHomeAppAsync();

  Task<bool> OpenAppGoogleHomeAppForDeviceSetupAsync();

  Task<bool> OpenAppGoogleAssistantAppAsync();

  Task<bool> OpenAppAmazonAlexaAppAsync(string serialNumber = null);

  void OpenBluetoothSettings();

  void OpenLocationSettings();

  void OpenWiFiSettings();

  void OpenAppSettings();

  void OpenDialer(string number);

  void OpenEmail(string email);

  void OpenGoogleMapsOrAppleMaps(string latitude, string longitude, string shopName);
}
