namespace OneApp.Core.Models.Product.StereoPair;

/// <summary>
/// Available is zero, so an unset state reads as Available.
/// </summary>
public enum PotentialSecondaryState
{
    Available,
    NotAPeer,
    SoftwareMismatch,
    NotConnected,
    AlreadyInGroup,
    None,
    Disconnected,
    GroupedAlready,
    IncompatibleSoftware,
    InstalledButNotAPeer,
    Matches,
    NotAvailable,
    SupportsDifferentProtocolVersion
}
