namespace OneApp.Utilities.Exceptions;

/// <summary>
/// During a firmware transfer the product did not answer with the offset to continue from.
/// </summary>
public class OtaFailedGettingOffsetResponseException : Exception
{
    public OtaFailedGettingOffsetResponseException(string message) : base(message)
    {
    }
}
