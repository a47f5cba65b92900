namespace OneApp.Cloud.DTO.Mobile;

/// <summary>
/// Where the phone is as the cloud sees it (api/v1/mobileapp/context): its country and the CDN
/// host that serves that region.
/// </summary>
public class MobileContextDto
{
    public string CountryCode { get; set; }

    public string BaseCdnHost { get; set; }
}
