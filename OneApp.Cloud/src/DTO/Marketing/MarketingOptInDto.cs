namespace OneApp.Cloud.DTO.Marketing;

/// <summary>
/// One marketing consent and when it last changed.
/// </summary>
public class MarketingOptInDto
{
    public bool IsOptIn { get; set; }

    public string LastUpdated { get; set; }
}
