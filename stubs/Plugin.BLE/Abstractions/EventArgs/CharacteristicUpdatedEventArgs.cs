// Stand-in for Plugin.BLE (not served): a characteristic notified a new value.
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE.Abstractions.EventArgs;

public class CharacteristicUpdatedEventArgs : System.EventArgs
{
    public CharacteristicUpdatedEventArgs(ICharacteristic characteristic)
    {
        Characteristic = characteristic;
    }

    public ICharacteristic Characteristic { get; }
}
