/*
 * Stores a Tidal username and refresh token as settings.
 */
namespace OneApp.Core.Models.Media;

public class TidalCredentialsSettings
{
    public string Username { get; set; }
    public string RefreshToken { get; set; }
}
