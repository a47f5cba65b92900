namespace OneApp.Core.Enums.Ixneren;

/// <summary>
/// Why an Ixneren activation was refused.
/// </summary>
public enum IxnerenActivationFailureReason
{
    Unknown,
    NotOwned,
    ProductUnknown,
    ProductTypeNotSupported,
    MarketingPermissionMissing,
    SellInDatInvalid
}
