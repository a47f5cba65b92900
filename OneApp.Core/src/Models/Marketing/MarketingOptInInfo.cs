/*
 * Holds a marketing opt-in flag and when it was last updated, as text.
 */
namespace OneApp.Core.Models.Marketing;

public class MarketingOptInInfo
{
    public bool IsOptIn { get; set; }
    public string LastUpdated { get; set; }
}
