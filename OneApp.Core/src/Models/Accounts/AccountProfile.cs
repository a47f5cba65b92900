namespace OneApp.Core.Models.Accounts;

/// <summary>
/// One of the profiles listed on the account by the server. The app keeps the list as it comes and
/// reads nothing from a profile.
/// </summary>
public class AccountProfile
{
}
