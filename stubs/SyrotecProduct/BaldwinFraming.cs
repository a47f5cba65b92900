// Part of the Syrotec/Baldwin device stand-in: the Baldwin framing on the control characteristic.
// A message goes out as frames: the first [seq 0][version 1 (4 bits) | length (12 bits)] + payload,
// the following [seq] + payload; frames coming in are joined back into one message.
namespace SyrotecProduct;

public sealed class BaldwinFraming
{
    private const int Version = 1;
    private readonly List<byte> _message = new();
    private int _expected = -1;

    /// <summary>Splits a message into frames of at most frameSize bytes.</summary>
    public static List<byte[]> Split(byte[] message, int frameSize)
    {
        if (message.Length > 4095) throw new ArgumentException("a Baldwin message holds at most 4095 bytes");
        var frames = new List<byte[]>();
        byte[] header = [0, (byte)((Version << 4) | (message.Length >> 8)), (byte)(message.Length & 0xFF)];
        int at = 0;
        for (byte sequence = 0; frames.Count == 0 || at < message.Length; sequence++)
        {
            if (sequence > 0) header = [sequence];
            var take = Math.Min(frameSize - header.Length, message.Length - at);
            frames.Add([.. header, .. message.AsSpan(at, take)]);
            at += take;
        }
        return frames;
    }

    /// <summary>Takes one frame; the whole message once its last frame came, else null.</summary>
    public byte[] Join(byte[] frame)
    {
        if (frame.Length == 0) return null;
        if (frame[0] == 0)
        {
            if (frame.Length < 3 || frame[1] >> 4 != Version) return null;
            _message.Clear();
            _expected = ((frame[1] & 0x0F) << 8) | frame[2];
            _message.AddRange(frame.Skip(3));
        }
        else if (_expected >= 0)
        {
            _message.AddRange(frame.Skip(1));
        }

        if (_expected < 0 || _message.Count < _expected) return null;
        var message = _message.Take(_expected).ToArray();
        _expected = -1;
        _message.Clear();
        return message;
    }
}
