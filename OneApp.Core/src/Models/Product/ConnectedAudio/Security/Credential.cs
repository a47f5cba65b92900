namespace OneApp.Core.Models.Product.ConnectedAudio.Security;

/// <summary>
/// A sign-in to a music service or the cloud, in the form it is handed to a product.
/// </summary>
public class Credential
{
    public bool Active { get; set; }

    public string Service { get; set; } = string.Empty;

    public string? LoginType { get; set; }

    public string? Username { get; set; }

    public string? Passphrase { get; set; }

    public string? Token { get; set; }
}
