/*
 * Holds a 24-bit little-endian offset both as its three raw bytes and as an int, building either
 * one from the other; for example, bytes 40 0D 03 give 0x030D40 = 200,000.
 */
namespace OneApp.SharedPortableAudio.Ble.DFU.Read;

public class Offset : IEquatable<Offset>
{
    public const int MaxValue = 0xFFFFFF;

    public Offset(byte[] data)
    {
        Data = data;
        // Reads only the first three bytes, so fewer than three throws.
        Value = SetValue(data);
    }

    public Offset(int value)
    {
        Data = SetData(value);
        Value = value;
    }

    public byte[] Data { get; }

    public int Value { get; }

    public bool Equals(Offset? other)
    {
        return other != null && Data.SequenceEqual(other.Data) && Value == other.Value;
    }

    private int SetValue(byte[] data)
    {
        return data[2] << 16 | data[1] << 8 | data[0];
    }

    private byte[] SetData(int value)
    {
        return [(byte)value, (byte)(value >> 8), (byte)(value >> 16)];
    }
}
