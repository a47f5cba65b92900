namespace OneApp.Core.Extensions;

/// <summary>
/// Builds a byte layout field by field; each call appends to the list and returns it, so the calls
/// chain.
/// </summary>
public static class ByteListExtensions
{
    public static List<byte> AddBytes(this List<byte> list, IEnumerable<byte>? bytes)
    {
        if (bytes != null)
        {
            list.AddRange(bytes);
        }

        return list;
    }

    /// <summary>
    /// Appends a 16-bit field, low byte first (e.g. 0x0102 gives 02 01).
    /// </summary>
    public static List<byte> AddBytes(this List<byte> list, int value)
    {
        list.Add((byte)(value & 0xFF));
        list.Add((byte)((value >> 8) & 0xFF));
        return list;
    }

    /// <summary>
    /// Appends a one-byte field; only the low byte of the value is kept.
    /// </summary>
    public static List<byte> AddByte(this List<byte> list, int value)
    {
        list.Add((byte)value);
        return list;
    }

    /// <summary>
    /// Appends a one-byte field given as a collection: its first byte, or 0 when it is empty.
    /// </summary>
    public static List<byte> AddByte(this List<byte> list, IEnumerable<byte>? bytes)
    {
        list.Add(bytes?.FirstOrDefault() ?? 0);
        return list;
    }
}
