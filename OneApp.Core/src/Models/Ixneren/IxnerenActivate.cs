/*
 * Activation request: contact, billing and shipping details and an optional marketing opt-in, null
 * when not given.
 */
using OneApp.Core.Models.Accounts;

namespace OneApp.Core.Models.Ixneren;

public class IxnerenActivate
{
    public ContactInfo ContactDetails { get; set; }

    public bool? MarketingOptIn { get; set; }

    public ContactInfo BillingInfo { get; set; }

    public ContactInfo ShippingInfo { get; set; }
}
