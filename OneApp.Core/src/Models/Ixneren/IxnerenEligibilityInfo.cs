/*
 * Eligibility answer for one serial number: warranty already active or pending, an optional
 * ineligibility reason, overall eligibility, and whether opt-in or contact details are required.
 */
namespace OneApp.Core.Models.Ixneren;

public class IxnerenEligibilityInfo
{
    public string SerialNumber { get; set; }

    public bool ExtendedWarrantyAlreadyActive { get; set; }

    public bool ExtendedWarrantyAlreadyPending { get; set; }

    public IxnerenIneligibilityReason? IxnerenIneligibilityReason { get; set; }

    public bool IsEligible { get; set; }

    public bool RequiresMarketingOptIn { get; set; }

    public bool RequiresContactDetails { get; set; }
}
