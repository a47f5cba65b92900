/*
 * Tracks terms and privacy policy status: whether the user must accept the latest versions, plus
 * the current and last accepted revision strings for each.
 */
namespace OneApp.Core.Models.Accounts;

public class TermsAndPrivacy
{
    public bool UserShouldAcceptLatestTerms { get; set; }

    public bool UserShouldAcceptLatestPrivacyPolicy { get; set; }

    public string CurrentTermsRevision { get; set; }

    public string CurrentPrivacyPolicyRevision { get; set; }

    public string LatestAcceptedTermsRevision { get; set; }

    public string LatestAcceptedPrivacyPolicyRevision { get; set; }
}
