namespace OneApp.Utilities.Networking;

/// <summary>
/// WOL helper methods
/// </summary>
public static class WakeOnLan
{
    /// <summary>
    /// UDP Port to use when sending magic packet
    /// </summary>
    public const int UdpWolPort = 9;

    /// <summary>
    /// Generates magic packet based on specified mac address
    /// </summary>
    public static byte[] CreateMagicPacket(byte[] macAddress)
    {
        // 102 bytes = 6 marker bytes plus 16 copies of a 6-byte MAC address (6 + 16 × 6).
        var datagram = new byte[102];

        // first 6 bytes should be 0xFF
        for (var index = 0; index < 6; index++)
        {
            datagram[index] = 0xFF;
        }

        // repeat the next 16 times
        var start = 6;
        // Copies are written at offsets 6, 12, … 96; the last copy ends exactly at byte 102.
        while (start < 102)
        {
            // The first 16 repat of mac address
            for (var index = 0; index < 6; index++)
            {
                // Assumes macAddress has at least 6 bytes; a shorter array throws
                // IndexOutOfRangeException, and bytes after the sixth are ignored.
                datagram[index + start] = macAddress[index];
            }

            start += 6;
        }

        return datagram;
    }

    /// <summary>
    /// Returns the mac address specified as a byte array, or an empty array if the mac address is not valid
    /// </summary>
    public static byte[] GetMacAddressBytes(string mac)
    {
        try
        {
            // Accepts ':' or '-' as separators. The part count is not checked, so "AA:BB" gives 2
            // bytes, which CreateMagicPacket cannot use.
            return mac.Split(':', '-').Select(x => Convert.ToByte(x, 16)).ToArray();
        }
        catch (Exception)
        {
            // Any part that is not hex, or is empty, ends up here and gives an empty array.
            return new byte[0];
        }
    }

    /// <summary>
    /// Gets broadcast ip address based on specified ip address and subnet
    /// </summary>
    public static byte[] GetBroadcastAddress(byte[] ipAdressBytes, byte[] subnetMaskBytes)
    {
        var broadcastAddress = new byte[ipAdressBytes.Length];

        for (var i = 0; i < broadcastAddress.Length; i++)
        {
            broadcastAddress[i] = (byte)(ipAdressBytes[i] | (subnetMaskBytes[i] ^ 255));
        }

        return broadcastAddress;
    }
}
