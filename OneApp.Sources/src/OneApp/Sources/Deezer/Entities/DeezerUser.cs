/*
 * Maps a user record to and from JSON with System.Text.Json, binding each property to its
 * lower-case key.
 */
using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Entities;

public class DeezerUser
{
    /// <summary>
    /// Nullable, so a missing or null "id" leaves Id null instead of zero.
    /// </summary>
    [JsonPropertyName("id")]
    public long? Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("email")]
    public string Email { get; set; }

    [JsonPropertyName("status")]
    public UserStatus Status { get; set; }
}
