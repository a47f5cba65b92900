/*
 * Plain data holder for a user's identity: login provider, password and verification flags,
 * pending email and linked social logins.
 */
namespace OneApp.Core.Models.Accounts;

public class UserInfo
{
    public string Id { get; set; }

    public string Email { get; set; }

    public bool HasPassword { get; set; }

    public string IdentityProvider { get; set; }

    public bool IsVerified { get; set; }

    public string UnconfirmedEmail { get; set; }

    public List<string> SocialLogins { get; set; }
}
