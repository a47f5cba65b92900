/*
 * Groups user, account, contact, feature flag, option and terms data into one settable object;
 * each property stays null until assigned.
 */
using OneApp.Core.Models.FeatureFlags;

namespace OneApp.Core.Models.Accounts;

public class AccountAppInfo
{
    public UserInfo User { get; set; }

    public AccountInfo Account { get; set; }

    public ContactInfo Contact { get; set; }

    public List<FeatureFlag> FeatureFlags { get; set; }

    public AccountOptions Options { get; set; }

    public TermsAndPrivacy TermsAndPrivacy { get; set; }
}
