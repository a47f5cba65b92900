namespace OneApp.SharedPlatforms.Interfaces;

/// <summary>
/// Keeps a product's BLE link alive while it is connected; a running OTA update is told to it.
/// </summary>
public interface ISyrotecKeepAliveManager
{
    bool IsSupported { get; }

    bool IsDoingOTA { get; set; }

    bool IsProductConnected { get; set; }
}
