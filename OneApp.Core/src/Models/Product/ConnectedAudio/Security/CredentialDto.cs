namespace OneApp.Core.Models.Product.ConnectedAudio.Security;

/// <summary>
/// A music service sign-in as it is stored in the user's cloud settings.
/// </summary>
public class CredentialDto
{
    public string? Username { get; set; }

    public string? Password { get; set; }

    public string? Email { get; set; }
}
