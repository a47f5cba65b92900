namespace OneApp.Utilities.Exceptions;

/// <summary>
/// An over-the-air update failed because the product gave no usable offset for the next data.
/// </summary>
public class OtaFailedGettingOffsetResponseException : Exception
{
    public OtaFailedGettingOffsetResponseException(string message) : base(message)
    {
    }
}
