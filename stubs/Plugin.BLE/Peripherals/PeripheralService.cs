// Part of the Plugin.BLE stand-in, not of the package: a GATT service of a peripheral.
using Plugin.BLE.Abstractions;

namespace Plugin.BLE.Peripherals;

public class PeripheralService
{
    private readonly List<PeripheralCharacteristic> _characteristics = new();

    internal PeripheralService(Guid id)
    {
        Id = id;
    }

    public Guid Id { get; }

    public IReadOnlyList<PeripheralCharacteristic> Characteristics => _characteristics;

    public PeripheralCharacteristic AddCharacteristic(Guid id, CharacteristicPropertyType properties, byte[] value = null)
    {
        var characteristic = new PeripheralCharacteristic(id, properties) { Value = value };
        _characteristics.Add(characteristic);
        return characteristic;
    }
}
