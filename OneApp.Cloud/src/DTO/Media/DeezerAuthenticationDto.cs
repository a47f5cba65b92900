namespace OneApp.Cloud.DTO.Media;

/// <summary>
/// The Deezer credentials the cloud exchanges for a Deezer access token.
/// </summary>
public class DeezerAuthenticationDto
{
    public string Username { get; set; }

    public string Password { get; set; }
}
