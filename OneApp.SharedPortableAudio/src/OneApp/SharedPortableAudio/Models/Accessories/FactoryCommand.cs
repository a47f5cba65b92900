namespace OneApp.SharedPortableAudio.Models.Accessories;

/// <summary>
/// Factory Commands - Case
/// </summary>
public enum FactoryCommand
{
    /// <summary>
    /// Values are sent as raw codes, so they must not be renumbered.
    /// </summary>
    WriteSerialForCase = 0x00CE1B04,
    Reboot = 0xCE23,
    WriteSerial = WriteSerialForCase,
    Reset = Reboot
}
