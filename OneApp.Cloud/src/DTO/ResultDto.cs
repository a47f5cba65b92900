/*
 * A single boolean under "result", which is false when the field is absent.
 */
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO;

public class ResultDto
{
    [JsonPropertyName("result")]
    public bool Result { get; set; }
}
