namespace OneApp.Services.Bluetooth;

/// <summary>
/// This enum exists to not use the Syrotec BluetoothError which is used within several other methods.
/// </summary>
public enum BleErrorsEnum
{
    /// <summary>
    /// None means that no error occurred.
    /// </summary>
    None,
    Generic,
    MissingPeerPairingInformation,
    ConnectionTimeout,
    BluetoothNotAvailable,
    CouldNotConnectToDevice,
}
