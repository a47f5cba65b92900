/*
 * Flat set of text fields for a submitted issue report, plus a list of devices. Each field is
 * mapped to a JSON name that mixes camelCase and snake_case, so the wire names must stay exactly
 * as the attributes give them.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product;

public class CenterCodeMozartDto
{
    [JsonPropertyName("submitter")]
    public string Submitter { get; set; }

    [JsonPropertyName("userEmail")]
    public string UserEmail { get; set; }

    [JsonPropertyName("summary")]
    public string Summary { get; set; }

    [JsonPropertyName("steps_to_reproduce")]
    public string StepsToReproduce { get; set; }

    [JsonPropertyName("feature")]
    public string Feature { get; set; }

    [JsonPropertyName("product")]
    public string Product { get; set; }

    [JsonPropertyName("connection_type")]
    public string ConnectionType { get; set; }

    /// <summary>
    /// Serial is sent as serial_1 and Serial2 as serial_2, and renaming a property leaves the JSON
    /// name unchanged.
    /// </summary>
    [JsonPropertyName("serial_1")]
    public string Serial { get; set; }

    [JsonPropertyName("serial_2")]
    public string Serial2 { get; set; }

    [JsonPropertyName("devices")]
    public List<string> Devices { get; set; }

    [JsonPropertyName("timestamp")]
    public string Timestamp { get; set; }

    [JsonPropertyName("expected_behavior")]
    public string ExpectedBehaviour { get; set; }

    [JsonPropertyName("actual_behavior")]
    public string ActualBehaviour { get; set; }

    [JsonPropertyName("occurrence_rate")]
    public string OccurrenceRate { get; set; }

    /// <summary>
    /// The yes/no answer is kept as text rather than a bool, so any string passes through as it is.
    /// </summary>
    [JsonPropertyName("workaround_Yes_No")]
    public string WorkaroundYesNo { get; set; }

    [JsonPropertyName("work_around")]
    public string Workaround { get; set; }

    /// <summary>
    /// The property names say Upload while the JSON names say uploaded, and only the attribute
    /// value decides what goes on the wire.
    /// </summary>
    [JsonPropertyName("uploadedProductLogs")]
    public string UploadProductLogs { get; set; }

    [JsonPropertyName("uploadedAppLogs")]
    public string UploadAppLogs { get; set; }
}
