namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// A password change (api/v1/user/account/passwordchange).
/// </summary>
public class PasswordChangeDto
{
    public string CurrentPassword { get; set; }

    public string NewPassword { get; set; }
}
