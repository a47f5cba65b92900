/*
 * Builds and checks the byte frames exchanged with a product during a firmware update. Outgoing
 * data gets a two-byte CRC16 trailer and is COBS-encoded so that no zero byte remains inside. It
 * is then wrapped between a leading and a trailing 0x00 delimiter. Incoming frames go through the
 * same steps in reverse. Encoding and decoding collect their pieces in a list of small arrays and
 * flatten them at the end with UnboxByteArry. No state changes between calls.
 */
using System;
using System.Collections.Generic;
using OneApp.Core.Extensions;
using OneApp.Logging;

namespace OneApp.SharedPortableAudio.Extensions.FOTA
{
    public class CobsFraming
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CobsFraming));
        /// <summary>
        /// Number of checksum bytes placed after the payload. PrepareData and DecodeData both rely
        /// on it, so changing it changes the wire format in both directions.
        /// </summary>
        private int _crcLength = 2;

        public CobsFraming()
        {
        }

        /// <summary>
        /// For a 3-byte payload the CRC buffer is 5 bytes, COBS adds at least one code byte, and
        /// the two delimiters make the frame at least 8 bytes long.
        /// </summary>
        public byte[] PrepareData(byte[] data)
        {
            /*
             * Allocate the new array for appending the CRC
             */
            byte[] crcBuffer = new byte[data.Length + _crcLength];
            Array.Copy(data, crcBuffer, data.Length);
            /*
             * Compute checksum using CRC16 with an initial value of 0xFFFF
             */
            short payloadChecksum = CRC16.Calculate(crcBuffer, 0, crcBuffer.Length - _crcLength, unchecked((short)0xffff));

            /*
             * Invert the bits in the checksum
             */
            payloadChecksum = (short)~payloadChecksum;

            /*
             * Append the checksum to the payload in little endian order
             */
            WriteUInt16LittleEndian(payloadChecksum, crcBuffer, (crcBuffer.Length - _crcLength));

            /*
             * Encode the buffer with the checksum using COBS framing 
             */
            byte[] encodedBuffer = Encode(crcBuffer);

            /*
             * Add start and end bytes
             */
            return AddStartEndBytes(encodedBuffer);
        }

        /// <summary>
        /// Returns an empty array, never null, in three cases: the frame lacks its delimiters, is
        /// too short to hold the checksum, or fails the checksum comparison. A zero byte inside the
        /// body makes Decode throw instead, and that exception leaves this method. Frames whose
        /// length is not 6 are only logged, not rejected.
        /// </summary>
        public byte[] DecodeData(byte[] buffer)
        {
            if (buffer.Length != 6) {
                _logger.Warn("Package from FOTA prodct is not 6");
            }

            if (buffer.Length > 2 && buffer[0] == 0 && buffer[buffer.Length-1] == 0)
            {
                // Strips the leading and trailing 0x00 so that only COBS data reaches Decode.
                byte[] rawData = new byte[buffer.Length-2];
                Array.Copy(buffer, 1, rawData, 0, buffer.Length-2);
                
                byte[] decodedBuffer = Decode(rawData);
                
                /*
                 * Pull out checksum
                 */
                if (decodedBuffer.Length > _crcLength)
                {
                    // The checksum covers everything but the last two bytes, with the same seed
                    // and inversion as PrepareData, so a frame built by PrepareData passes this
                    // check.
                    short calcChecksum = CRC16.Calculate(decodedBuffer, 0, decodedBuffer.Length - _crcLength, unchecked((short)0xffff));
                    // BitConverter reads in host byte order, which matches the little-endian
                    // trailer from WriteUInt16LittleEndian on little-endian platforms.
                    short reportedChecksum = BitConverter.ToInt16(decodedBuffer, decodedBuffer.Length - _crcLength);
                    calcChecksum = (short)~calcChecksum;

                    /*
                     * Compute and check checksum.
                     */
                    if (calcChecksum == reportedChecksum)
                    {
                        // Only the payload is returned; the two checksum bytes are dropped.
                        byte[] returnBuffer = new byte[decodedBuffer.Length - _crcLength];
                        Array.Copy(decodedBuffer, 0, returnBuffer, 0, returnBuffer.Length);
                        return returnBuffer;
                    }
                }
            }

            // error
            return new byte[0];
        }

        /// <summary>
        /// Because COBS output contains no zero bytes, these two delimiters are the only zeros in
        /// the frame. Example: 02 11 02 22 becomes 00 02 11 02 22 00.
        /// </summary>
        private byte[] AddStartEndBytes(byte[] data)
        {
            byte[] returnArray = new byte[data.Length + 2];

            returnArray[0] = 0x00;
            for (int x=0; x<data.Length; x++)
            {
                returnArray[x + 1] = data[x];
            }
            returnArray[data.Length + 1] = 0x00;

            return returnArray;
        }

        /// <summary>
        /// Writes the low byte first, e.g. 0x1234 becomes 34 12. The caller must leave two bytes of
        /// room at offset.
        /// </summary>
        private void WriteUInt16LittleEndian(short data, byte[] buffer, int offset)
        {
            buffer[offset + 0] = (byte)data;
            buffer[offset + 1] = (byte)(data >> 8);
        }

        /**
         * Encode a byte array to COBS format
         * @param src Bytes to encode
         * @returns A byte array in COBS format.
         */
        private byte[] Encode(byte[] src)
        {
            // The capacity counts list entries, not bytes, so it only sizes the list's initial
            // storage.
            List<byte[]> buffer = new List<byte[]>(MaxEncodedSize(src.Length));
            Encode(src, 0, src.Length, buffer);
            return UnboxByteArry(buffer);
        }

        /**
         * Encode a byte array to COBS format
         * @param src Bytes to encode
         * @param from Encode from this offset in src
         * @param to Encode until this offset in src (not inclusive)
         * @param dest Bytes will be appended to this object in COBS format
         * @note Encoded bytes are APPENDED to dest. It is the users responsibility to make sure dest is fresh before calling encode. 
         */
        private void Encode(byte[] src, int from, int to, List<byte[]> dest)
        {
            CheckRange(from, to, src);
            // Each block emits a code byte equal to one plus the number of non-zero bytes that
            // follow it, and the zero itself is dropped. Example: for 11 00 22, the zero triggers
            // FinishBlock(2, src, 0, dest, 1) and the end triggers FinishBlock(2, src, 2, dest,
            // 1), giving 02 11 02 22. Empty input yields the single byte 01.
            int code = 1;
            int codeIndex = -1;
            while (from < to)
            {
                if (src[from] == 0x00)
                {
                    FinishBlock(code, src, codeIndex, dest, from - codeIndex);
                    code = 1;
                    codeIndex = -1;
                }
                else
                {
                    if (codeIndex < 0)
                    {
                        codeIndex = from;
                    }
                    code++;
                    // A run of 254 non-zero bytes fills a block, so it closes with code 0xFF and
                    // includes the current byte (hence the + 1). The next byte starts a new block
                    // with no implied zero.
                    if (code == 0xFF)
                    {
                        FinishBlock(code, src, codeIndex, dest, from - codeIndex + 1);
                        code = 1;
                        codeIndex = -1;
                    }
                }
                from++;
            }
            // Closes the last block even when it is empty. Input ending in a zero, or in a full
            // 254-byte run, therefore still gets a trailing 01 code byte.
            FinishBlock(code, src, codeIndex, dest, from - codeIndex);
        }

        /**
         * Decodes a byte array
         * @param src A byte array containing COBS encoded data
         * @returns A byte array containing decoded data
         */
        private byte[] Decode(byte[] src)
        {
            List<byte[]> buffer = new List<byte[]>(src.Length);
            Decode(src, 0, src.Length, buffer);
            return UnboxByteArry(buffer);
        }

        /**
         * Decode a byte array
         * @param src A byte array containing COBS encoded data
         * @param from Decode from this offset in src
         * @param to Decode until this offset in src (not inclusive)
         * @param dest Decoded bytes will be appended to this object
         */
        private void Decode(byte[] src, int from, int to, List<byte[]> dest)
        {
            CheckRange(from, to, src);
            while (from < to)
            {
                // Each code byte says how many data bytes follow (code - 1). Unless the code is
                // 0xFF or the block ends the input, it also means a zero came next in the
                // original. Example: 02 11 02 22 decodes to 11, 00, 22, with no zero after the
                // final block.
                int code = src[from++] & 0xFF;
                int blockLength = code - 1;
                // Encode never emits a zero code or a block that runs past to, so decoding stops
                // with an exception rather than reading outside the range.
                if (code == 0 || (from + blockLength) > to)
                {
                    // data is corrupt
                    throw new Exception("Corrupt COBS encoded data - bug in remote encoder?");
                }
                byte[] block = new byte[blockLength];
                Array.Copy(src, from, block, 0, blockLength);
                dest.Add(block);
                from += blockLength;
                if (code < 0xFF && from < to)
                {
                    byte[] en0 = new byte[1];
                    en0[0] = 0x00;
                    dest.Add(en0);
                }
            }
        }

        /// <summary>
        /// The code byte is always emitted. Data bytes are copied only when blockStart is
        /// non-negative, so an empty block produces just its code.
        /// </summary>
        private void FinishBlock(int code, byte[] src, int blockStart, List<byte[]> dest, int length)
        {
            byte[] codeByte = new byte[1];
            codeByte[0] = (byte)code;
            dest.Add(codeByte);
            if (blockStart >= 0)
            {
                byte[] blockdata = new byte[length];
                Array.Copy(src, blockStart, blockdata, 0, length);
                dest.Add(blockdata);
            }
        }

        /// <summary>
        /// Works in two passes: it first sums the piece lengths to allocate once, then copies every
        /// byte in list order.
        /// </summary>
        private byte[] UnboxByteArry(List<byte[]> list)
        {
            int totalSize = 0;
            int index = 0;
            byte[] returnBuffer;

            foreach (byte[] element in list)
            {
                totalSize += element.Length;
            }

            returnBuffer = new byte[totalSize];
            foreach (byte[] element in list)
            {
                foreach (byte b in element)
                {
                    returnBuffer[index] = b;
                    index++;
                }
            }

            return returnBuffer;
        }


        private void CheckRange(int from, int to, byte[] arr)
        {
            // from equal to to is accepted and means an empty range.
            if (from < 0 || from > to || to > arr.Length)
            {
                throw new Exception("from:" + from + ", to: " + to + ", size: " + arr.Length);
            }
        }

        private int MaxEncodedSize(int size)
        {
            // Worst-case COBS length: one code byte plus one more per 254 bytes, e.g. 300 gives
            // 300 + 1 + 1 = 302.
            return (size + 1 + size / 254);
        }
    }
}
