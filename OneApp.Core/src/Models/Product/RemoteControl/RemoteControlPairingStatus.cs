namespace OneApp.Core.Models.Product.RemoteControl;

/// <summary>
/// The remote controls paired with a product as last read; null when the product gave no list.
/// </summary>
public class RemoteControlPairingStatus
{
    public List<RemoteControlPairingItem>? PairedItems { get; set; }

    public bool IsPaired => PairedItems?.Count > 0;
}
