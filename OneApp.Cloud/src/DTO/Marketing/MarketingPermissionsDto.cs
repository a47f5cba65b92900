namespace OneApp.Cloud.DTO.Marketing;

/// <summary>
/// The user's marketing consents (api/v1/user/marketing/permissions).
/// </summary>
public class MarketingPermissionsDto
{
    public MarketingOptInDto TelevisionInterest { get; set; }

    public MarketingOptInDto SpeakerInterest { get; set; }

    public MarketingOptInDto HeadphoneInterest { get; set; }

    public MarketingOptInDto PushMarketing { get; set; }

    public MarketingOptInDto Surveys { get; set; }

    public MarketingOptInDto Services { get; set; }

    public bool? HasAnyInterests { get; set; }

    public string LatestUpdate { get; set; }

    public string Language { get; set; }
}
