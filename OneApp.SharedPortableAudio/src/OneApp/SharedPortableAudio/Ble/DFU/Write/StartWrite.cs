/*
 * Builds the ten-byte start write for a firmware transfer: command code 1, the length byte 10, the
 * four-byte identifier, a zero reserved byte, and the firmware length in three little-endian
 * bytes.
 */
using System.Numerics;
using OneApp.SharedPlatforms.Helpers;

namespace OneApp.SharedPortableAudio.Ble.DFU.Write;

public class StartWrite : IOtaWrite
{
    public StartWrite(byte[] identifier, int firmwareLength)
    {
        if (identifier.Length != 4)
        {
            throw new Exception("The length of the identifier is not 4");
        }

        IdentifierBytes = identifier;
        Reserved = 0x00;
        FirmwareLength = firmwareLength;
        SetContent();
    }

    public int FirmwareLength { get; }

    public DfuWriteCommand Command => DfuWriteCommand.OtaStartWrite;

    public byte[] IdentifierBytes { get; }

    public byte Reserved { get; }

    public byte[] Content { get; private set; }

    private void SetContent()
    {
        var command = new[] { (byte)Command };
        var length = new byte[] { 0x0a }; // The length of this command is always 10. 
        var identifier = IdentifierBytes;
        var reserved = new[] { Reserved };
        // BigInteger.ToByteArray gives minimal little-endian two's-complement bytes, so 8,388,607
        // (0x7FFFFF) still fits in three, but 0x800000 needs a fourth, sign byte and is refused.
        var firmwareLength = new BigInteger(FirmwareLength).ToByteArray();
        if (firmwareLength.Length > 3)
        {
            //FirmwareLength must fit in 3 bytes.
            throw new InvalidOperationException("Firmware length is too great.");
        }

        // Shorter results are zero-padded at the high end: 1,000 becomes E8 03 00.
        var safeFirmwareLength = new byte[3]; //Firmware length should always fit in 3 bytes. 
        Array.Copy(firmwareLength, safeFirmwareLength, firmwareLength.Length);
        Content = ByteHelper.Combine(command, length, identifier, reserved, safeFirmwareLength);
    }
}
