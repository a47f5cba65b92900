using System;
using OneApp.Logging;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Keeps the aggregation of any ongoing messages
    /// </summary>
    internal class ReceivedProtocolFrameSink
    {
        private static readonly ILogger _log = LoggerFactory.CreateLogger("ReceivedProtocolFrameSink");
        /// <summary>
        /// The value is -1 before the first message and 0 after Reset. Either keeps the sink
        /// incomplete, because completion needs a positive length.
        /// </summary>
        private int _expectedLength = -1;

        /// <summary>
        /// The aggregated payload
        /// </summary>
        public byte[] ReceivedPayload { get; private set; } = null;

        /// <summary>
        /// If the sink is considered "complete", or not
        /// </summary>
        public bool IsComplete { get; private set; } = false;

        /// <summary>
        /// The number of accepted frames
        /// </summary>
        public int Frames => _sequenceNumberAccepted + 1;

        private byte _sequenceNumberAccepted = 0;

        /// <summary>
        /// Try to accept a received (valid) frame
        /// </summary>
        /// <param name="receivedFrame"></param>
        /// <returns></returns>
        public bool AcceptFrame(ReceivedFrame receivedFrame)
        {
            if (!receivedFrame.IsValid)
            {
                return false;
            }

            // A first frame is recognised by a non-zero length, not by sequence number 0.
            if (receivedFrame.IsFirstFrame)
            {
                return AcceptFirstFrame(receivedFrame);
            }
            return AcceptOtherFrame(receivedFrame);
        }

        /// <summary>
        /// Reset the state of the sink
        /// </summary>
        public void Reset()
        {
            IsComplete = false;
            _expectedLength = 0;
            _sequenceNumberAccepted = 0;
            ReceivedPayload = null;
        }

        //First frame has the total length encoded, and is sequence number 0
        private bool AcceptFirstFrame(ReceivedFrame receivedFrame)
        {
            // A new first frame is refused while a message is in progress or already complete, so
            // Reset must be called before the next message.
            if (_sequenceNumberAccepted > 0 || ReceivedPayload != null)
            {
                _log.Debug(() => $"Unexpected first frame, cannot be included in ongoing sink: {receivedFrame}");
                return false;
            }

            if (IsComplete)
            {
                //can't accept additional frames, out of order
                _log.Debug(() => $"Data sink already completed, cannot included additional frame: {receivedFrame}");
                return false;
            }

            _sequenceNumberAccepted = 0;
            _expectedLength = receivedFrame.Length;
            // The frame's data is copied here, so the parsed input buffer may be reused
            // afterwards.
            ReceivedPayload = ToByteArray(receivedFrame.Data);
            EvaluateIfComplete();
            return true;
        }

        //Other frames have no explicit length information, but a sequential sequence number
        private bool AcceptOtherFrame(ReceivedFrame receivedFrame)
        {
            if (ReceivedPayload == null) //Have not accepted a first frame yet
            {
                _log.Debug(() => $"Unexpected sequence number ({receivedFrame}), cannot accept non-initial frame as first frame");
                return false;
            }

            // Duplicate and out-of-order frames are rejected, not buffered. The byte plus one is
            // compared as an int, so nothing is accepted after sequence 255, which matches the
            // sender's limit of 256 frames.
            if (receivedFrame.SequenceNumber != (_sequenceNumberAccepted + 1))
            {
                _log.Debug(() => $"Unexpected sequence number ({receivedFrame}), last accepted frame has sequence number {_sequenceNumberAccepted}");
                //seq num wrong
                return false;
            }

            if (IsComplete)
            {
                //can't accept additional frames, out of order
                _log.Debug(() => $"Data sink already completed, cannot included additional frame: {receivedFrame}");
                return false;
            }

            // A new array is allocated for each frame. The 12-bit length field caps a message at
            // 4095 bytes.
            ReceivedPayload = AppendToByteArray(ReceivedPayload, receivedFrame.Data);
            _sequenceNumberAccepted = receivedFrame.SequenceNumber;
            EvaluateIfComplete();
            return true;
        }

        private byte[] ToByteArray(ArraySegment<byte> input)
        {
            byte[] ret = new byte[input.Count];
            // A default ArraySegment has a null array and a count of 0, which gives an empty copy.
            if (input.Array != null)
            {
                Array.Copy(input.Array, input.Offset, ret, 0, input.Count);
            }
            return ret;
        }

        private byte[] AppendToByteArray(byte[] original, ArraySegment<byte> input)
        {
            byte[] ret = new byte[original.Length + input.Count];
            original.CopyTo(ret, 0);
            if (input.Array != null)
            {
                Array.Copy(input.Array, input.Offset, ret, original.Length, input.Count);
            }
            return ret;
        }

        //If the sink has aggregated as many frames as we are supposed to receive, mark it complete
        private void EvaluateIfComplete()
        {
            // Completion needs an exact match, so a payload that overshoots the expected length
            // never becomes complete.
            IsComplete = _expectedLength > 0 && ReceivedPayload?.Length == _expectedLength;
        }
    }
}
