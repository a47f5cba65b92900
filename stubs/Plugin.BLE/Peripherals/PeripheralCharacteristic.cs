// Part of the Plugin.BLE stand-in, not of the package: a GATT characteristic of a peripheral. The
// device stand-in keeps its Value, handles writes and sends notifications.
using Plugin.BLE.Abstractions;

namespace Plugin.BLE.Peripherals;

public class PeripheralCharacteristic
{
    private readonly List<PeripheralDescriptor> _descriptors = new();

    internal PeripheralCharacteristic(Guid id, CharacteristicPropertyType properties)
    {
        Id = id;
        Properties = properties;
    }

    internal event Action<byte[]> Notified;

    public Guid Id { get; }

    public CharacteristicPropertyType Properties { get; }

    /// <summary>What a read returns.</summary>
    public byte[] Value { get; set; }

    /// <summary>
    /// What the device does with a written value; it returns the GATT result code (0 is success).
    /// Without a handler a write replaces Value.
    /// </summary>
    public Func<byte[], int> WriteHandler { get; set; }

    /// <summary>True while the phone has notifications of this characteristic on.</summary>
    public bool IsNotifying { get; internal set; }

    public IReadOnlyList<PeripheralDescriptor> Descriptors => _descriptors;

    public PeripheralDescriptor AddDescriptor(Guid id, byte[] value)
    {
        var descriptor = new PeripheralDescriptor(id) { Value = value };
        _descriptors.Add(descriptor);
        return descriptor;
    }

    /// <summary>Sets Value and, while the phone listens, hands it to the phone's ValueUpdated.</summary>
    public void Notify(byte[] value)
    {
        Value = value;
        if (IsNotifying)
        {
            Notified?.Invoke(value);
        }
    }

    internal int Write(byte[] data)
    {
        if (WriteHandler != null)
        {
            return WriteHandler(data);
        }

        Value = data;
        return 0;
    }
}
