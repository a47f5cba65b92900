using OneApp.SharedPortableAudio.Ble.DFU.Write;
using Xunit;

namespace OneApp.Tests.SharedPortableAudio;

public class DfuStartWriteTests
{
    [Fact]
    public void StartFrameCarriesIdentifierAndLittleEndianLength()
    {
        var write = new StartWrite(new byte[] { 1, 2, 3, 4 }, 1000);

        Assert.Equal(new byte[] { (byte)DfuWriteCommand.OtaStartWrite, 0x0a, 1, 2, 3, 4, 0x00, 0xE8, 0x03, 0x00 }, write.Content);
    }

    [Fact]
    public void FirmwareLongerThanThreeBytesIsRefused()
    {
        Assert.Throws<InvalidOperationException>(() => new StartWrite(new byte[] { 1, 2, 3, 4 }, 0x800000));
    }
}
