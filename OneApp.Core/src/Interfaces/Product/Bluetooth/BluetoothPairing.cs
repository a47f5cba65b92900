namespace OneApp.Core.Interfaces.Product.Bluetooth;

/// <summary>
/// A device in a product's list of Bluetooth pairings: its address and its name.
/// </summary>
public class BluetoothPairing
{
    public BluetoothPairing(string address, string name)
    {
        Address = address;
        Name = name;
    }

    public string Address { get; }

    public string Name { get; }
}
