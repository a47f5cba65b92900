using OneApp.Syrotec.Ble.Protocol;
using Xunit;

namespace OneApp.Tests.Syrotec;

public class BaldwinFramingTests
{
    [Fact]
    public void ReplySplitIntoFramesIsReassembledAndDecoded()
    {
        var reply = new baldwinToHostMsg { volumeGetRsp = new volumeGetRspt { Status = cmdStatust.CmdSuccess, Volume = 37 } };
        var wire = BaldwinProtocolSerializer.ConvertToWireFormat(reply);

        var sink = new ReceivedProtocolFrameSink();
        foreach (var frame in ProtocolFraming.SplitIntoProtocolFrames(wire, 4))
        {
            Assert.True(sink.AcceptFrame(ProtocolFraming.ParseIncomingProtocolFrame(frame.FrameData)));
        }

        Assert.True(sink.IsComplete);
        var decoded = BaldwinProtocolSerializer.GetBaldwinToHostMessage(sink.ReceivedPayload);
        Assert.Equal(37u, decoded.volumeGetRsp.Volume);
    }

    [Fact]
    public void FirstFrameCarriesVersionAndTwelveBitLengthThenSequencedFrames()
    {
        var payload = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();

        var frames = ProtocolFraming.SplitIntoProtocolFrames(payload, 20);

        // 17 bytes after the 3-byte first header, then ceil(83 / 19) = 5 frames of one header byte each.
        Assert.Equal(6, frames.Length);
        Assert.Equal(new byte[] { 0x00, 0x10, 0x64 }, frames[0].FrameData.Take(3));
        Assert.Equal(20, frames[0].FrameData.Length);
        Assert.Equal(new byte[] { 5, 93, 94, 95, 96, 97, 98, 99 }, frames[5].FrameData);
    }

    [Fact]
    public void PayloadsTheHeaderOrMtuCannotCarryAreRefused()
    {
        Assert.ThrowsAny<Exception>(() => ProtocolFraming.SplitIntoProtocolFrames(new byte[4096], 244));
        Assert.ThrowsAny<Exception>(() => ProtocolFraming.SplitIntoProtocolFrames(new byte[10], 3));
        // 256 frames would be needed: sequence numbers run out.
        Assert.ThrowsAny<Exception>(() => ProtocolFraming.SplitIntoProtocolFrames(new byte[3 + 3 * 255 + 1], 4));
    }

    [Fact]
    public void ReceivedFramesWithOtherVersionOrOutOfOrderAreRejected()
    {
        Assert.Equal(ReceivedFrameStatus.UnsupportedFramingVersion, ProtocolFraming.ParseIncomingProtocolFrame(new byte[] { 0x00, 0x20, 0x05, 1 }).Status);
        Assert.Equal(ReceivedFrameStatus.InvalidFormat, ProtocolFraming.ParseIncomingProtocolFrame(new byte[] { 0x00, 0x10 }).Status);

        var frames = ProtocolFraming.SplitIntoProtocolFrames(new byte[30], 10);
        var sink = new ReceivedProtocolFrameSink();
        Assert.False(sink.AcceptFrame(ProtocolFraming.ParseIncomingProtocolFrame(frames[1].FrameData)));
        Assert.True(sink.AcceptFrame(ProtocolFraming.ParseIncomingProtocolFrame(frames[0].FrameData)));
        Assert.False(sink.AcceptFrame(ProtocolFraming.ParseIncomingProtocolFrame(frames[2].FrameData)));
        Assert.False(sink.IsComplete);
    }
}
