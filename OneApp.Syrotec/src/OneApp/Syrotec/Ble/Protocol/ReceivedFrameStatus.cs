namespace OneApp.Syrotec.Ble.Protocol;

/// <summary>
/// The first member is the default, so an unset status reads as accepted.
/// </summary>
internal enum ReceivedFrameStatus
{
    /// <summary>
    /// Frame is accepted for payload processing.
    /// </summary>
    Accepted,

    /// <summary>
    /// Frame format is invalid.
    /// </summary>
    InvalidFormat,

    /// <summary>
    /// Protocol version in frame header is not supported.
    /// </summary>
    UnsupportedFramingVersion
}
