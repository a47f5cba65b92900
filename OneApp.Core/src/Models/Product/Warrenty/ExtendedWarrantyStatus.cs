namespace OneApp.Core.Models.Product.Warrenty;

/// <summary>
/// Warranty Extension Status enumeration
/// </summary>
public enum ExtendedWarrantyStatus
{
    /// <summary>
    /// Not extended
    /// </summary>
    None = 0,

    /// <summary>
    /// Extension requested, awaiting verification
    /// </summary>
    Pending,

    /// <summary>
    /// Extension is active
    /// </summary>
    Active,
    Activated = Active,
    PendingDoubleOptIn = Pending,
    Default = None
}
