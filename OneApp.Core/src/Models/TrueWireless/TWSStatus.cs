namespace OneApp.Core.Models.TrueWireless;

public enum TWSStatus
{
    /// <summary>
    /// Undefined is -1, so zero is Disconnected.
    /// </summary>
    Undefined = -1,
    Disconnected = 0,
    TWS_Reconnecting = 1,
    Master_Pairing = 2,
    Slave_Pairing = 3,
    Connected_As_Master = 4,
    Connected_as_Slave = 5,
    Master_MAC_Adress_Pairing = 6,
    Connected,
    Pairing,
    Reconnecting,
    STEREO_INIT,
    TWS_PAIRED,
    Unknown22,
    // A speaker with no true-wireless link: on its own, no companion (the software update's requirement).
    PrimaryWithNoCompanion = Disconnected
}
