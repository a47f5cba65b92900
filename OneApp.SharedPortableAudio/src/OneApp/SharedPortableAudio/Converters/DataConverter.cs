using System.Text;

namespace OneApp.SharedPortableAudio.Converters;

public static class DataConverter
{
    /// <summary>
    /// This command sets the serial number for the case.
    /// </summary>
    /// <param name="serial">The serial.</param>
    /// <returns></returns>
    public static byte[] MakeWriteSerialCommandForCase(string serial)
    {
        var usbId = 0xCE1B04;
        // The serial is parsed as hexadecimal; a null serial becomes an empty string before
        // parsing.
        var serialValue = Convert.ToInt64(serial ?? string.Empty, 16);
        // The feature id sits in the upper 32 bits, above the serial value.
        var featureWithLastDataId = (((long)usbId) << 32) + serialValue;
        var commandBytes = BitConverter.GetBytes(featureWithLastDataId);
        // Reversing gives big-endian order, and leading zero bytes are dropped, so the id bytes CE
        // 1B 04 come first.
        return commandBytes.AsEnumerable().Reverse().SkipWhile(b => b == 0).ToArray();
    }

    /// <summary>
    /// Creates a command that sends the earbud or the headset serial number. Some earbuds takes 25 byte and some takes 20 byte.
    /// </summary>
    /// <param name="serial">The serial.</param>
    /// <returns>Raw bytes to send to the Bes Chip.</returns>
    public static byte[] MakeWriteSerialCommandForEarbud(string serial)
    {
        // Each character becomes its code point in hex, so "A1" becomes "4131" and then the bytes
        // 0x41 0x31.
        var hexSerial = StringToHex(serial);
        var hexCommandBytes = new byte[] { 0xCE, 0x1B, 0x08 };
        var serialBytes = new byte[hexSerial.Length / 2];

        for (var i = 0; i < hexSerial.Length; i += 2)
        {
            // This assumes two hex digits per character; a code point above 0xFF gives more digits
            // and the pairs no longer line up.
            serialBytes[i / 2] = Convert.ToByte(hexSerial.Substring(i, 2), 16);
        }

        var complete = new byte[hexCommandBytes.Length + serialBytes.Length];
        Buffer.BlockCopy(hexCommandBytes, 0, complete, 0, hexCommandBytes.Length);
        Buffer.BlockCopy(serialBytes, 0, complete, hexCommandBytes.Length, serialBytes.Length);

        return complete;
    }

    /// <summary>
    /// Converts a string to hex value.
    /// </summary>
    /// <param name="hexstring"></param>
    /// <returns></returns>
    public static string StringToHex(string hexstring)
    {
        if (hexstring == null)
        {
            return string.Empty;
        }

        var stringBuilder = new StringBuilder();
        foreach (var c in hexstring)
        {
            stringBuilder.Append(Convert.ToInt32(c).ToString("x"));
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Reads two hex digits per byte; going through sbyte means values above 7F throw rather than
    /// wrap.
    /// </summary>
    public static byte[] ConvertPOOHexTextToBytes(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return [];
        }

        var bytes = new List<byte>();
        for (var i = 0; i < text.Length; i += 2)
        {
            var b = (byte)Convert.ToSByte(text.Substring(i, 2), 16);
            bytes.Add(b);
        }

        return bytes.ToArray();
    }

    public static string ConvertPOOBytesToHexText(byte[] bytesToConvert)
    {
        // A null array throws here instead of returning an empty string.
        if (bytesToConvert.Length == 0)
        {
            return string.Empty;
        }

        var sb = new StringBuilder();
        foreach (var @byte in bytesToConvert)
        {
            // Each byte becomes two lowercase hex digits, the inverse of ConvertPOOHexTextToBytes.
            sb.AppendFormat("{0:x2}", @byte);
        }

        return sb.ToString();
    }
}
