/*
 * Carries a single label string, sent as JSON "label".
 */
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Support;

public class AccountAccessCreationDto
{
    [JsonPropertyName("label")]
    public string Label { get; set; }
}
