using OneApp.SharedPortableAudio.Extensions.FOTA;
using Xunit;

namespace OneApp.Tests.SharedPortableAudio;

public class CobsFramingTests
{
    [Fact]
    public void FrameDecodesBackToItsPayload()
    {
        var framing = new CobsFraming();
        var payload = new byte[] { 0x11, 0x00, 0x22, 0x00 };

        var frame = framing.PrepareData(payload);

        Assert.Equal(0, frame[0]);
        Assert.Equal(0, frame[^1]);
        Assert.DoesNotContain((byte)0, frame[1..^1]);
        Assert.Equal(payload, framing.DecodeData(frame));
    }

    [Fact]
    public void FrameWithBadChecksumDecodesToNothing()
    {
        var framing = new CobsFraming();
        var frame = framing.PrepareData(new byte[] { 0x11, 0x22, 0x33 });
        frame[2] ^= 0x01;

        Assert.Empty(framing.DecodeData(frame));
    }

    [Fact]
    public void AfterAResetTheNextQueuedPackageIsSent()
    {
        var hdlc = new HdlcControl();
        var sent = new List<byte[]>();
        hdlc.PackageToSend += (_, data) => sent.Add(data);
        hdlc.QueuePackage([0x11]);
        hdlc.ProcessSendQueue();

        hdlc.Reset();
        hdlc.QueuePackage([0x22]);

        Assert.True(hdlc.ProcessSendQueue());
        Assert.Equal(new byte[] { 0x00, 0x22 }, sent[^1]);
        hdlc.Reset();
    }
}
