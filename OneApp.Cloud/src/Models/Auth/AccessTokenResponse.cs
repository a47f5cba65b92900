using System.Text.Json.Serialization;

namespace OneApp.Cloud.Models.Auth;

/// <summary>
/// The fields the app reads from the raw JSON of a token response.
/// </summary>
public class AccessTokenResponse
{
    [JsonPropertyName("email")]
    public string Email { get; set; }
}
