namespace OneApp.Utilities.Exceptions;

/// <summary>
/// An over-the-air update failed because the product asked for earlier data too often.
/// </summary>
public class OtaFailedTooManyNegativeOffsetsException : Exception
{
    public OtaFailedTooManyNegativeOffsetsException(string message) : base(message)
    {
    }
}
