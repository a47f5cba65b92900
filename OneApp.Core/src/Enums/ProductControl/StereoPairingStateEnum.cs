namespace OneApp.Core.Enums.ProductControl;

/// <summary>
/// The steps of pairing two portable products as a stereo pair, as the stereo pairing manager
/// raises them. InProgress and Active are the names the product control tile reads them by.
/// </summary>
public enum StereoPairingStateEnum
{
    notpaired,
    pairing,
    paired,
    unpairing,
    InProgress = pairing,
    Active = paired
}
