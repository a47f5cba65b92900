namespace OneApp.Core.Models.Product.RemoteControl;

/// <summary>
/// A remote control paired with a product.
/// </summary>
public class RemoteControlPairingItem
{
    public string? Id { get; set; }

    public string? DeviceAddress { get; set; }

    public string? Name { get; set; }
}
