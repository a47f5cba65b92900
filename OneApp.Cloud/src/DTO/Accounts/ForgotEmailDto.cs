namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// The address a forgotten-password mail goes to.
/// </summary>
public class ForgotEmailDto
{
    public string Email { get; set; }
}
