/*
 * Parcel directions: explicit 0 to 2, then Incoming 3 through ToCustomer 6.
 */
namespace OneApp.Core.Models.Warranty;

public enum ParcelType
{
    Unknown = 0,
    CustomerToPartner = 1,
    PartnerToCustomer = 2,
    Incoming,
    Outgoing,
    ToBang,
    ToCustomer
}
