namespace OneApp.SharedPlatforms.Ble.Characteristics;

/// <summary>
/// GATT services and characteristics the app reads from Bluetooth LE products. Device Information
/// uses the Bluetooth SIG assigned numbers; the connected audio and UWB ones are the products' own.
/// </summary>
public static class BleUuids
{
    public static readonly Guid DeviceInformationServiceGuid = FromShortUuid(0x180A);
    public static readonly Guid ModelNumberCharacteristicGuid = FromShortUuid(0x2A24);
    public static readonly Guid SerialNumberCharacteristicGuid = FromShortUuid(0x2A25);
    public static readonly Guid FirmwareRevisionCharacteristicGuid = FromShortUuid(0x2A26);

    public static readonly Guid ConnectedAudioServiceGuid = new Guid("4f0a0000-6b5e-4c1d-9a3b-2c1e0d0a0b00");
    public static readonly Guid VersionCharacteristicGuid = new Guid("4f0a0001-6b5e-4c1d-9a3b-2c1e0d0a0b00");
    public static readonly Guid WifiCharacteristicGuid = new Guid("4f0a0002-6b5e-4c1d-9a3b-2c1e0d0a0b00");
    public static readonly Guid StatusCharacteristicGuid = new Guid("4f0a0003-6b5e-4c1d-9a3b-2c1e0d0a0b00");
    public static readonly Guid ConnectCharacteristicGuid = new Guid("4f0a0004-6b5e-4c1d-9a3b-2c1e0d0a0b00");
    public static readonly Guid KeyCharacteristicGuid = new Guid("4f0a0005-6b5e-4c1d-9a3b-2c1e0d0a0b00");
    public static readonly Guid OffsetCharacteristicGuid = new Guid("4f0a0006-6b5e-4c1d-9a3b-2c1e0d0a0b00");

    public static readonly Guid UwbServiceGuid = new Guid("4f0b0000-6b5e-4c1d-9a3b-2c1e0d0a0b00");
    public static readonly Guid UwbRxCharacteristicGuid = new Guid("4f0b0001-6b5e-4c1d-9a3b-2c1e0d0a0b00");
    public static readonly Guid UwbTxCharacteristicGuid = new Guid("4f0b0002-6b5e-4c1d-9a3b-2c1e0d0a0b00");

    private static Guid FromShortUuid(ushort shortUuid) => new Guid($"0000{shortUuid:x4}-0000-1000-8000-00805f9b34fb");
}
