namespace OneApp.Core.Interfaces.Product.Bluetooth;

/// <summary>
/// A device paired with the product over Bluetooth.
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
