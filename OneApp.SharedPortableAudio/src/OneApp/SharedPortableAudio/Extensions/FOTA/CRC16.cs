namespace OneApp.SharedPortableAudio.Extensions.FOTA
{
    /// <summary>
    /// CRC-16/CCITT over a byte range, least significant bit first (polynomial 0x1021 reflected,
    /// 0x8408), starting from the given value. CobsFraming inverts the result and appends it in
    /// little endian order.
    /// </summary>
    public static class CRC16
    {
        private const ushort ReflectedPolynomial = 0x8408;

        public static short Calculate(byte[] buffer, int offset, int count, short initialValue)
        {
            ushort crc = unchecked((ushort)initialValue);
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= buffer[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ ReflectedPolynomial) : (ushort)(crc >> 1);
                }
            }

            return unchecked((short)crc);
        }
    }
}
