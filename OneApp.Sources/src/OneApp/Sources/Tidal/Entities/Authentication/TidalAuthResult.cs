using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities.Authentication;

/// <summary>
/// The token reply of the sign-in (authorization code) exchange.
/// </summary>
public class TidalAuthResult
{
    [JsonPropertyName("access_token")]
    public string AccessToken { get; set; }

    [JsonPropertyName("refresh_token")]
    public string RefreshToken { get; set; }

    [JsonPropertyName("token_type")]
    public string TokenType { get; set; }

    [JsonPropertyName("expires_in")]
    public int ExpiresIn { get; set; }

    [JsonPropertyName("user")]
    public TidalUser User { get; set; }
}
