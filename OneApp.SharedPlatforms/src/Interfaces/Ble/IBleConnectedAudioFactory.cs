namespace OneApp.SharedPlatforms.Interfaces.Ble;

public interface IBleConnectedAudioFactory
{
    /// <summary>
    /// Wraps a product found by scanning as a connected audio product that can be set up on Wi-Fi.
    /// </summary>
    IBleConnectedAudioProduct Create(IBleProduct bleProduct);
}
