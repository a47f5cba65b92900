using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Entities;

/// <summary>
/// An API reply that carries an error instead of data.
/// </summary>
public class DeezerApiErrorResponse
{
    [JsonPropertyName("error")]
    public DeezerError Error { get; set; }
}
