namespace OneApp.Utilities.Exceptions;

/// <summary>
/// A characteristic of a product's Bluetooth service could not be read.
/// </summary>
public class BluetoothServiceReadException : Exception
{
    public BluetoothServiceReadException(string message) : base(message)
    {
    }
}
