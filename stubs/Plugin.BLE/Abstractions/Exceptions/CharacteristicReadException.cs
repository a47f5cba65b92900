// Stand-in for Plugin.BLE (not served): a characteristic could not be read.
namespace Plugin.BLE.Abstractions.Exceptions;

public class CharacteristicReadException : Exception
{
    public CharacteristicReadException(string message) : base(message)
    {
    }
}
