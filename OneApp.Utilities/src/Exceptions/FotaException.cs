namespace OneApp.Utilities.Exceptions;

/// <summary>
/// A firmware-over-the-air transfer failed.
/// </summary>
public class FotaException : Exception
{
    public FotaException() : base("Firmware update over the air failed")
    {
    }
}
