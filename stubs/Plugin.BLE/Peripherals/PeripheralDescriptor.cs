// Part of the Plugin.BLE stand-in, not of the package: a descriptor of a peripheral's characteristic.
namespace Plugin.BLE.Peripherals;

public class PeripheralDescriptor
{
    internal PeripheralDescriptor(Guid id)
    {
        Id = id;
    }

    public Guid Id { get; }

    public byte[] Value { get; set; }
}
