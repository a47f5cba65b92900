using System.Text;

namespace OneApp.SharedPlatforms.Helpers;

/// <summary>
/// Byte conversions for values read from and written to Bluetooth LE characteristics.
/// </summary>
public static class ByteHelper
{
    /// <summary>
    /// UTF-8 text with the trailing NUL padding removed; empty for null or no bytes.
    /// </summary>
    public static string StringFromNullTerminatedBytes(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0)
        {
            return string.Empty;
        }

        return Encoding.UTF8.GetString(bytes).TrimEnd('\0');
    }

    /// <summary>
    /// Lower-case hex digits, two per byte, without separators.
    /// </summary>
    public static string ByteArrayToString(byte[] bytes)
    {
        return bytes == null ? string.Empty : Convert.ToHexString(bytes).ToLowerInvariant();
    }

    /// <summary>
    /// The arrays one after another; null arrays add nothing.
    /// </summary>
    public static byte[] Combine(params byte[][] arrays)
    {
        return arrays.Where(array => array != null).SelectMany(array => array).ToArray();
    }
}
