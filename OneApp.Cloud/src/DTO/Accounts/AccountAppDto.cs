using System.Collections.Generic;
using OneApp.Cloud.Models.DTO.FeatureFlags;

namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// Everything the app needs about the account in one reply (api/v1/user/account/oneapp).
/// </summary>
internal class AccountAppDto
{
    public AccountDto Account { get; set; }

    public ContactDto Contact { get; set; }

    public List<FeatureFlagDto> FeatureFlags { get; set; }

    public AccountOptionsDto Options { get; set; }

    public TermsAndPrivacyDto TermsAndPrivacy { get; set; }

    public UserDto User { get; set; }
}
