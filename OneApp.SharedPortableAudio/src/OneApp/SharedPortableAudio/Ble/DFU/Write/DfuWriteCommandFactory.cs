/*
 * Builds the writes for a firmware transfer from one update package: a start write carrying the
 * image's identifier hash and length, append writes cut at the offset the device last reported,
 * and the kick-off write. OTAStartOffsetExceedsLengthException signals a reported offset past the
 * image's end.
 */
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.SharedPortableAudio.Ble.DFU.Read;
using Logger = OneApp.Logging;

namespace OneApp.SharedPortableAudio.Ble.DFU.Write;

public class OTAStartOffsetExceedsLengthException : Exception
{
    public OTAStartOffsetExceedsLengthException(string message) : base(message)
    {
    }
}

public class DfuWriteCommandFactory
{
    private static readonly Logger.ILogger _logger = Logger.LoggerFactory.CreateLogger("DfuWriteCommandFactory");
    readonly IPortableProductFirmwareUpdatePackage? _productFirmwareUpdatePackage;

    public DfuWriteCommandFactory(IPortableProductFirmwareUpdatePackage productFirmwareUpdatePackage)
    {
        _productFirmwareUpdatePackage = productFirmwareUpdatePackage;
    }

    public IOtaWrite GetStartWriteCommand()
    {
        return new StartWrite(_productFirmwareUpdatePackage.IdentifierHash, _productFirmwareUpdatePackage.Length);
    }

    public IOtaWrite GetDfuKickOffCommand()
    {
        return new DfuKickOff();
    }

    /// <summary>
    /// The reported offset is the index of the next byte to send, and mtuSize is the payload length
    /// asked for; AppendDfuData trims it at the image's end.
    /// </summary>
    public IOtaWrite GetAppendDfuDataCommand(OtaRead read, int mtuSize)
    {
        if (_productFirmwareUpdatePackage == null)
        {
            throw new InvalidOperationException("Cannot write firmware update because the update package was not set.");
        }

        // For example, offset 50,000 of a 200,000-byte package logs 25.00%.
        var percentage = (float)read.Offset!.Value / _productFirmwareUpdatePackage.Length;
        var packageLengthText = $"Packagelength: {_productFirmwareUpdatePackage.Length}";
        var offsetLengthText = $"Appending data at offset {read.Offset.Value}";
        var progressText = $"Write progress is {percentage:P2}";
        _logger.Debug(() => $"{packageLengthText}. {offsetLengthText}. {progressText}");
        // An offset equal to the length passes this check but makes AppendDfuData throw, as no
        // bytes remain.
        if (read.Offset.Value > _productFirmwareUpdatePackage.Length)
        {
            throw new OTAStartOffsetExceedsLengthException("The current offset is higher than the length of the package");
        }

        return new AppendDfuData(
                _productFirmwareUpdatePackage!.Data,
                read.Offset.Value,
                mtuSize);
    }
}
