namespace OneApp.Cloud.DTO.Media;

/// <summary>
/// The Deezer access token the cloud returns for the account.
/// </summary>
public class DeezerAccessTokenDto
{
    public string AccessToken { get; set; }
}
