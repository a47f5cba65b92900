namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// The revisions of the terms and privacy policy, current and accepted, and whether the user must accept new ones.
/// </summary>
public class TermsAndPrivacyDto
{
    public bool UserShouldAcceptLatestTerms { get; set; }

    public bool UserShouldAcceptLatestPrivacyPolicy { get; set; }

    public string CurrentTermsRevision { get; set; }

    public string CurrentPrivacyPolicyRevision { get; set; }

    public string LatestAcceptedTermsRevision { get; set; }

    public string LatestAcceptedPrivacyPolicyRevision { get; set; }
}
