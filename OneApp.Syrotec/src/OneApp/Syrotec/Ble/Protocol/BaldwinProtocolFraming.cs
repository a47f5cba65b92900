using System;
using System.Collections;
using System.Text;
using OneApp.Logging;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Implements the "baldwin" protocol framing.
    /// </summary>
    internal static class ProtocolFraming
    {
        /// <summary>
        /// The version is sent in the high nibble of the first frame's second byte. A received
        /// first frame with any other version is rejected.
        /// </summary>
        private const byte FramingVersion = 1;

        //das_misoSpiLin.h - #define BALDWIN_REQ_MIN_SUPP_MTU (4U)
        private const int MinimumMtuSize = 4;

        //das_rsp_etc.h - BLDWNSPPRTCL_RSP_HDR_DATALEN_MASK 0xFFF     
        private const int MaximumLengthRepresentableInHeader = 4095;

        //das_rsp_etc.h - BLDWNSPPRTCL_RSP_HDR_INDEX_MASK 0xFF
        private const int MaximumSequenceNumbers = 256;

        /// <summary>
        /// The first frame's header is the sequence byte followed by two bytes holding a 4-bit
        /// version and a 12-bit length.
        /// </summary>
        private const int HeaderLengthForFirstFrame = 3;

        //Sequence number (octet 0 of the baldwin-message). Only in the sub sequent
        private const int HeaderLengthForOtherFrame = 1;

        /// <summary>
        /// Generate a set of frames
        /// </summary>
        /// <param name="payload">The full payload to generate from</param>
        /// <param name="mtuSize">The MTU size we should respect</param>
        /// <returns></returns>
        public static ProtocolFrame[] SplitIntoProtocolFrames(byte[] payload, int mtuSize)
        {
            // The length is carried in 12 bits, so 4095 bytes is the largest payload that can be
            // sent.
            if (payload.Length > MaximumLengthRepresentableInHeader)
            {
                throw new Exception($"Cannot represent the payload in Baldwin framing, only accepts up to {MaximumLengthRepresentableInHeader} bytes, input was {payload.Length}");
            }

            // With a 3-byte first header, an MTU of 4 leaves the first frame exactly one payload
            // byte.
            if (mtuSize < MinimumMtuSize)
            {
                throw new Exception($"Cannot generate framing with an MTU size of {mtuSize}, absolute minimum value is {MinimumMtuSize}");
            }

            int bytesPossiblePerFirstFrame = mtuSize - HeaderLengthForFirstFrame;
            int bytesPossiblePerOtherFrame = mtuSize - HeaderLengthForOtherFrame;

            // Example: a 100-byte payload with MTU 20 puts 17 bytes in the first frame and leaves
            // 83. That needs ceil(83/19) = 5 more frames, and the last one holds 7 bytes. A
            // payload that fits in the first frame gives a negative remainder and no further
            // frames.
            int remainingBytesAfterFirstFrame = payload.Length - bytesPossiblePerFirstFrame;
            int neededOtherFrames = 0;
            if (remainingBytesAfterFirstFrame > 0)
            {
                neededOtherFrames = (int)Math.Ceiling(((double)remainingBytesAfterFirstFrame / bytesPossiblePerOtherFrame));
            }

            // Sequence numbers are one byte (0 to 255), so at most 255 frames may follow the
            // first. This also keeps the byte counter below from wrapping.
            if (neededOtherFrames >= MaximumSequenceNumbers)
            {
                throw new Exception($"Cannot represent the payload in Baldwin framing, not enough sequence numbers available. Protocol allows up to {MaximumSequenceNumbers}, with mtu-size {mtuSize} and payload length {payload.Length} we'll need {neededOtherFrames + 1} frames");
            }

            ProtocolFrame[] frames = new ProtocolFrame[neededOtherFrames + 1];

            // This is a shared cursor into the payload. BuildProtocolFrame advances it, so frames
            // must be built in sequence order.
            int payloadDepleted = 0;
            //First frame
            byte sequenceNumber = 0;
            byte[] header = GetFirstHeader(sequenceNumber, payload.Length);
            frames[0] = BuildProtocolFrame(mtuSize, sequenceNumber, header, payload, ref payloadDepleted);

            //Any additional frames
            for (int idx = 0; idx < neededOtherFrames; idx++)
            {
                sequenceNumber = (byte)(sequenceNumber + 1);
                byte[] otherHeader = GetOtherHeader(sequenceNumber);
                frames[idx + 1] = BuildProtocolFrame(mtuSize, sequenceNumber, otherHeader, payload, ref payloadDepleted);
            }

            return frames;
        }

        /// <summary>
        /// Parses an incoming frame
        /// </summary>
        /// <param name="payload">Payload of the protocol frame</param>
        /// <returns></returns>
        public static ReceivedFrame ParseIncomingProtocolFrame(byte[] payload)
        {
            if (payload.Length == 0)
            {
                return new ReceivedFrame(ReceivedFrameStatus.InvalidFormat);
            }

            byte receivedSequenceNumber = payload[0];
            // Sequence 0 always marks a first frame. Any other value is a continuation frame with
            // only the sequence byte as its header.
            if (receivedSequenceNumber == 0)
            {
                //the first frame needs an additional 2 bytes for the length and version encoding
                if (payload.Length < HeaderLengthForFirstFrame)
                {
                    _log.Info("Received payload that is too short for the initial frame");
                    return new ReceivedFrame(ReceivedFrameStatus.InvalidFormat);
                }

                //reverse them, and swap bits per byte, to get weird unexplainable hardware trickery
                BitArray inputBits = new BitArray(new byte[] { SwapBits(payload[1]), SwapBits(payload[2]) });
                // After each byte's bits are reversed, inputBits holds both header bytes in wire
                // order, most significant bit first. The version is the first four bits, which is
                // the high nibble of payload[1].
                BitArray thePartWeWantToUseAsVersionNumber = new BitArray(8, false);
                for (int i = 0; i < 4; i++)
                {
                    thePartWeWantToUseAsVersionNumber.Set(i, inputBits.Get(3 - i));
                }

                var version = ConvertToByte(thePartWeWantToUseAsVersionNumber);
                if (version != FramingVersion)
                {
                    _log.Info($"Received frame with unsupported framing version '{version}'");
                    return new ReceivedFrame(ReceivedFrameStatus.UnsupportedFramingVersion);
                }

                BitArray lengthBits = new BitArray(32);
                // The length is rebuilt least significant bit first from the last 12 bits, giving
                // (payload[1] & 0x0F) << 8 | payload[2]. For example, bytes 0x11 0x2C give version
                // 1 and length 300.
                for (int i = 0; i < 12; i++)
                {
                    lengthBits.Set(i, inputBits.Get(15 - i));
                }

                byte[] lengthInBytes = new byte[4];
                lengthBits.CopyTo(lengthInBytes, 0);

                // BitConverter reads in machine byte order, so this relies on a little-endian
                // platform.
                int length = BitConverter.ToInt32(lengthInBytes, 0);

                // Data is a view over the caller's array, not a copy. A 3-byte first frame yields
                // empty data.
                return new ReceivedFrame(ReceivedFrameStatus.Accepted, receivedSequenceNumber, new ArraySegment<byte>(payload, HeaderLengthForFirstFrame, payload.Length - HeaderLengthForFirstFrame), length);
            }

            // Length 0 marks a continuation frame, and IsFirstFrame depends on this.
            return new ReceivedFrame(ReceivedFrameStatus.Accepted, receivedSequenceNumber, new ArraySegment<byte>(payload, HeaderLengthForOtherFrame, payload.Length - HeaderLengthForOtherFrame), 0);
        }

        /// <summary>
        /// Builds the frame, takes the next possible number of bytes from the full payload
        /// </summary>
        /// <param name="mtuSize"></param>
        /// <param name="sequenceNumber"></param>
        /// <param name="header"></param>
        /// <param name="fullPayload"></param>
        /// <param name="payloadIndex"></param>
        /// <returns>The built frame</returns>
        private static ProtocolFrame BuildProtocolFrame(int mtuSize, byte sequenceNumber, byte[] header, byte[] fullPayload, ref int payloadIndex)
        {
            int payloadRemaining = fullPayload.Length - payloadIndex;
            // The last frame is cut to the bytes that remain rather than padded out to the MTU.
            int bytesToAddPerPackage = Math.Min(mtuSize - header.Length, payloadRemaining);

            byte[] dataSegment = new byte[header.Length + bytesToAddPerPackage];
            Array.Copy(header, dataSegment, header.Length);

            Array.Copy(fullPayload, payloadIndex, dataSegment, header.Length, bytesToAddPerPackage);
            payloadIndex = payloadIndex + bytesToAddPerPackage;

            return new ProtocolFrame(sequenceNumber, dataSegment);
        }

        private static byte[] GetFirstHeader(byte sequenceNumber, int payloadLength)
        {
            // The header is built as 24 bits, most significant first: 8-bit sequence, 4-bit
            // version, 12-bit length. For example, version 1 and length 300 give the bytes 0x00
            // 0x11 0x2C.
            BitArray sequenceBits = GetBitsMostSignificantBitFirstFromByte(sequenceNumber, 8);
            BitArray versionBits = GetBitsMostSignificantBitFirstFromByte(FramingVersion, 4);
            BitArray lengthBits = GetBitsMostSignificantBitFirstFromInt(payloadLength, 12);

            BitArray headerBits = new BitArray(24, false);
            CopyBits(sequenceBits, headerBits, 0, 8);
            CopyBits(versionBits, headerBits, 8, 4);
            CopyBits(lengthBits, headerBits, 12, 12);

            // BitArray.CopyTo puts bit 0 into each byte's least significant bit. Reversing each
            // byte turns the MSB-first order into wire order.
            return BitArrayToByteArrayAndSwapBitOrder(headerBits);
        }

        private static byte[] GetOtherHeader(byte sequenceNumber)
        {
            // The resulting one-byte header equals the sequence number itself.
            return BitArrayToByteArrayAndSwapBitOrder(GetBitsMostSignificantBitFirstFromByte(sequenceNumber, 8));
        }

        private static void CopyBits(BitArray source, BitArray destination, int destinationIndexToStart, int bitsToCopy)
        {
            for (int idx = 0; idx < bitsToCopy; idx++)
            {
                var bitValue = source.Get(idx);
                var materialDestinationIndex = destinationIndexToStart + idx;
                destination.Set(materialDestinationIndex, bitValue);
            }
        }

        /// <summary>
        /// Bit 0 is read as the least significant bit, and only the first eight bits count.
        /// </summary>
        private static byte ConvertToByte(BitArray bits)
        {
            byte[] res = new byte[1];
            bits.CopyTo(res, 0);
            return res[0];
        }

        private static byte[] BitArrayToByteArrayAndSwapBitOrder(BitArray bits)
        {
            byte[] ret = new byte[(bits.Length - 1) / 8 + 1];
            bits.CopyTo(ret, 0);

            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = SwapBits(ret[i]);
            }
            return ret;
        }

        private static uint BitSwap1(uint x)
        {
            uint even_bits_mask = 0b01010101010101010101010101010101;
            return ((x & even_bits_mask) << 1) | ((x & (~even_bits_mask)) >> 1);
        }

        private static uint BitSwap2(uint x)
        {
            uint pattern = 0b00110011001100110011001100110011;
            return ((x & pattern) << 2) | ((x & (~pattern)) >> 2);
        }

        private static uint BitSwap4(uint x)
        {
            uint pattern = 0b00001111000011110000111100001111;
            return ((x & pattern) << 4) | ((x & (~pattern)) >> 4);
        }

        /// <summary>
        /// This reverses the bit order of a byte by swapping 1-, 2- and 4-bit groups. For example,
        /// 0x01 becomes 0x80 and 0x11 becomes 0x88.
        /// </summary>
        private static byte SwapBits(byte value)
        {
            return (byte)BitSwap4(BitSwap2(BitSwap1(value)));
        }

        //Makes a bit array out of a byte value, as presented in BE->LE order
        private static BitArray GetBitsMostSignificantBitFirstFromByte(byte byteValue, int bitsToTake)
        {
            // Only the low bitsToTake bits are kept, so a 4-bit field must hold a value below 16.
            BitArray ret = new BitArray(bitsToTake);
            BitArray bitsFromInput = new BitArray(new byte[] { byteValue });

            for (int i = 0; i < bitsToTake; i++)
            {
                bool bitValue = bitsFromInput.Get(bitsToTake - 1 - i); //most significant bits first, big endian
                ret.Set(i, bitValue);
            }

            return ret;
        }

        //Makes a bit array out of a 32-bit value, as presented in BE->LE order
        private static BitArray GetBitsMostSignificantBitFirstFromInt(int intValue, int bitsToTake)
        {
            BitArray ret = new BitArray(bitsToTake);
            // Only the low bitsToTake bits are kept, and the 4095 check keeps the 12-bit length
            // from losing bits. GetBytes uses machine byte order.
            BitArray bitsFromInput = new BitArray(BitConverter.GetBytes(intValue));

            for (int i = 0; i < bitsToTake; i++)
            {
                bool bitValue = bitsFromInput.Get(bitsToTake - 1 - i); //most significant bits first, big endian
                ret.Set(i, bitValue);
            }

            return ret;
        }

        private static readonly ILogger _log = LoggerFactory.CreateLogger("ProtocolFraming");
    }


    /// <summary>
    /// Information about a protocol frame
    /// </summary>
    internal struct ProtocolFrame
    {
        /// <summary>
        /// the sequence number to use for this frame
        /// </summary>
        public byte SequenceNumber { get; }
        /// <summary>
        /// the frames data, including any protocol headers
        /// </summary>
        public byte[] FrameData { get; }

        /// <summary>
        /// Creates a new instance of the ProtocolFrame structure
        /// </summary>
        /// <param name="sequenceNumber">the sequence nubmer to use when sending this frame</param>
        /// <param name="data">the content of the frame</param>
        public ProtocolFrame(byte sequenceNumber, byte[] data)
        {
            SequenceNumber = sequenceNumber;
            FrameData = data;
        }
    }


    /// <summary>
    /// Received baldwin frame
    /// </summary>
    internal class ReceivedFrame
    {
        public ReceivedFrame(ReceivedFrameStatus status, byte sequenceNumber, ArraySegment<byte> bytes, int? length)
        {
            Status = status;
            SequenceNumber = sequenceNumber;
            Data = bytes;
            // A null length is stored as 0, which marks the frame as a continuation.
            Length = length ?? 0;
        }

        /// <summary>
        /// This constructor is for rejected input: empty data, sequence 0, length 0.
        /// </summary>
        public ReceivedFrame(ReceivedFrameStatus status)
        {
            Status = status;
            SequenceNumber = 0;
            Data = new ArraySegment<byte>(new byte[0]);
            Length = 0;
        }

        /// <summary>
        /// Validity of the baldwin frame
        /// </summary>
        public ReceivedFrameStatus Status { get; }

        /// <summary>
        /// Received sequence number
        /// </summary>
        public byte SequenceNumber { get; }

        /// <summary>
        /// If the frame is the first frame of, by definition, a sequence of frames, or not.
        /// </summary>
        public bool IsFirstFrame => Length > 0;

        /// <summary>
        /// Length of the entire message, i.e. across all frames - only applies to the first frame of the message
        /// </summary>
        public int Length { get; }

        /// <summary>
        /// Data contained in the frame
        /// </summary>
        public ArraySegment<byte> Data { get; }

        /// <inheritdoc/>
        public bool IsValid => Status == ReceivedFrameStatus.Accepted;

        /// <inheritdoc/>
        public override string ToString()
        {
            if(Status != ReceivedFrameStatus.Accepted)
            {
                return Status.ToString();
            }
            return $"Seq:{SequenceNumber}-{Data.Count}bytes";
        }
    }
}
