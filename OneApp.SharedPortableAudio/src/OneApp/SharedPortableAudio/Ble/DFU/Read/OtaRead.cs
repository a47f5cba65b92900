namespace OneApp.SharedPortableAudio.Ble.DFU.Read;

public class OtaRead : IEquatable<OtaRead>
{
    public OtaRead()
    {
    }

    public OtaRead(byte otaStatus, byte[] offsetOrError, byte[] updateIdentifier)
    {
        Status = (OtaStatus)otaStatus;
        SetOffsetOrErrorFromStatus(offsetOrError);
        UpdateIdentifier = updateIdentifier;
    }

    public OtaStatus Status { get; private set; }
    public Offset? Offset { get; private set; }
    public OtaErrorCode ErrorCode { get; private set; }

    public byte[]? UpdateIdentifier { get; private set; }

    /// <summary>
    /// other, Offset and UpdateIdentifier must not be null; the identifier is compared by
    /// reference, not by content.
    /// </summary>
    public bool Equals(OtaRead? other)
    {
        return Status == other!.Status &&
               ErrorCode == other.ErrorCode &&
               Offset!.Equals(other.Offset) &&
               UpdateIdentifier!.Equals(other.UpdateIdentifier);
    }

    /// <inheritdoc />
    public override string ToString()
    {
        // The hash is that of the array instance, not of its content.
        return $"{Status} ({UpdateIdentifier.GetHashCode()}) {Offset!.Value}";
    }

    private void SetOffsetOrErrorFromStatus(byte[] offsetOrError)
    {
        // An offset is always parsed, even from error bytes, so on Error it holds the error code
        // bytes.
        this.Offset = new Offset(offsetOrError!);
        if (Status == OtaStatus.Error)
        {
            ErrorCode = RetrieveErrorCode(offsetOrError);
        }
    }

    private OtaErrorCode RetrieveErrorCode(byte[] offsetOrError)
    {
        // The first non-zero byte is taken as the code; all zero bytes give OtaOk.
        var code = offsetOrError.FirstOrDefault(x => x > 0);
        return code > 0 ? (OtaErrorCode)code : OtaErrorCode.OtaOk;
    }
}

public enum OtaStatus
{
    NotStarted = 0x00,
    OtaReady = 0x01,
    Downloading = 0x02,
    DownloadFinished = 0x03,
    UploadingToFlash = 0x04,
    Paused = 0x05,
    Error = 0xFF,

    // The names the Play firmware update reads, for the codes above in the order its manager meets
    // them: nothing started (a start is written), the image's identifier read, data taken, all taken
    // (the install is kicked off), flashing (the device reboots), error. The code gives no number for
    // TransferTimeout: a free one.
    NotInitialized = NotStarted,
    Ready = NotStarted,
    ReadyForDownload = OtaReady,
    OtaDataOk = Downloading,
    OtaImageValidated = DownloadFinished,
    ImageTransferCompleteReboot = UploadingToFlash,
    ReceivePackage = ReadyForDownload,
    ReceiveImage = OtaDataOk,
    Hanging = OtaImageValidated,
    TransferCompleteAndValidated = ImageTransferCompleteReboot,
    TransferTimeout = 0x0E,
    Unknown = Error
}

public enum OtaErrorCode
{
    OtaOk = 0x00,
    OtaInternalErr = 0x01,
    OtaNullPtr = 0x02,
    OtaWaitBeginDataTransTimeout = 0x03,
    OtaFileVerifyFailed = 0x04,
    OtaWriteExternalFlashFailed = 0x05,
    OtaWaitRunFlashDfuTimeout = 0x06,
    OtaDataTransLenExceedMax = 0x07,
    OtaResumeExternalFlashFailed = 0x08,
    OtaExternalFlashNotFormatted = 0x09,
    /// <summary>
    /// The Play firmware update reads this; the code gives no number for it: the next free one.
    /// </summary>
    BleMtuExchangeFailed = 0x0A
}
