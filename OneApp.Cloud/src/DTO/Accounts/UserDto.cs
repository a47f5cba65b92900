using System.Collections.Generic;

namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// The signed-in user as api/v1/user returns it.
/// </summary>
public class UserDto
{
    public string Id { get; set; }

    public string Email { get; set; }

    public bool HasPassword { get; set; }

    public string IdentityProvider { get; set; }

    public bool IsVerified { get; set; }

    public string UnconfirmedEmail { get; set; }

    public List<string> SocialLogins { get; set; }
}
