using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Ixneren;

/// <summary>
/// Whether a product may get the extended warranty, and if not, why
/// (api/v1/deviceextendedwarranty/{serial}/eligibility).
/// </summary>
internal class IxnerenEligibilityDto
{
    public string SerialNumber { get; set; }

    public bool ExtendedWarrantyAlreadyActive { get; set; }

    public bool ExtendedWarrantyAlreadyPending { get; set; }

    [JsonPropertyName("ixnerenIneligibilityReason")]
    public IxnerenIneligibilityReasonDto? IxnerenIneligibilityReasonDto { get; set; }

    public bool IsEligible { get; set; }

    public bool RequiresMarketingOptIn { get; set; }

    public bool RequiresContactDetails { get; set; }
}
