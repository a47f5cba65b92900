/*
 * Holds one opt-in flag for beta software, which is false when the field is absent.
 */
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product;

public class BetaProgramDto
{
    [JsonPropertyName("optInBetaSoftware")]
    public bool OptInBetaSoftware { get; set; }
}
