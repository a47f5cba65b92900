using OneApp.Core.Models.Accounts;

namespace OneApp.Cloud.DTO.Ixneren;

/// <summary>
/// The extended-warranty activation form: the owner's contact, shipping and billing details and
/// the marketing consent.
/// </summary>
internal class IxnerenActivateDto
{
    public ContactInfo ContactDetails { get; set; }

    public bool? MarketingOptIn { get; set; }

    public ContactInfo BillingInfo { get; set; }

    public ContactInfo ShippingInfo { get; set; }
}
