/*
 * Builds one data-append write: command code 2, then a byte holding the write's total length, then
 * a slice of the firmware image starting at startIndex.
 */
namespace OneApp.SharedPortableAudio.Ble.DFU.Write;

public class AppendDfuData : IOtaWrite
{
    public AppendDfuData(byte[] dfuData, int startIndex, int length)
    {
        if (startIndex > dfuData.Length)
        {
            throw new ArgumentOutOfRangeException(nameof(startIndex),
                "StartIndex is bigger than the acutal package length.");
        }

        if (startIndex + length > dfuData.Length)
        {
            // A slice running past the end is cut to what remains; at startIndex equal to the data
            // length that leaves zero, and the check below throws.
            length = (byte)(dfuData.Length - startIndex);
        }

        if (2 + length > 255 || length < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(length),
                $"Payload length cannot be zero or greater than 253. Lenght is: {length}");
        }

        // For example, a 20-byte slice gives 22 bytes: 0x02, 0x16, then the slice.
        var totalBytesToSend = (byte)(2 + length);
        Content = new byte[totalBytesToSend];
        Content[0] = (byte)this.Command;
        Content[1] = totalBytesToSend;
        Buffer.BlockCopy(dfuData, startIndex, Content, 2, length);
    }

    public DfuWriteCommand Command => DfuWriteCommand.AppendDfuData;

    public byte[] Content { get; }
}
