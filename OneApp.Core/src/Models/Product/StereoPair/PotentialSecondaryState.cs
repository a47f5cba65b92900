/*
 * Secondary speaker states valued 0 to 5; the seven aliases share these values, so NotAvailable,
 * for one, cannot be told apart from NotAPeer.
 */
namespace OneApp.Core.Models.Product.StereoPair;

public enum PotentialSecondaryState
{
    Available,
    NotAPeer,
    SoftwareMismatch,
    NotConnected,
    AlreadyInGroup,
    None,
    Matches = Available,
    InstalledButNotAPeer = NotAPeer,
    NotAvailable = NotAPeer,
    IncompatibleSoftware = SoftwareMismatch,
    SupportsDifferentProtocolVersion = SoftwareMismatch,
    Disconnected = NotConnected,
    GroupedAlready = AlreadyInGroup
}
