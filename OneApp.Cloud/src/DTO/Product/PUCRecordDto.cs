/*
 * One record describing a downloadable file: its id, type and subtype, trade name and type number,
 * provider, region, release version, file name, checksum, size and absolute address, all read from
 * camelCase JSON.
 */
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product;

public class PUCRecordDto
{
    [JsonPropertyName("recordId")]
    public string RecordId { get; set; }

    [JsonPropertyName("type")]
    public string Type { get; set; }

    [JsonPropertyName("subType")]
    public string SubType { get; set; }

    [JsonPropertyName("tradeName")]
    public string TradeName { get; set; }

    [JsonPropertyName("typeNumber")]
    public string TypeNumber { get; set; }

    [JsonPropertyName("provider")]
    public string Provider { get; set; }

    [JsonPropertyName("relevantRegion")]
    public string RelevantRegion { get; set; }

    [JsonPropertyName("releaseVersion")]
    public string ReleaseVersion { get; set; }

    [JsonPropertyName("fileName")]
    public string FileName { get; set; }

    [JsonPropertyName("checksum")]
    public string Checksum { get; set; }

    /// <summary>
    /// This is an int, so a JSON size above int.MaxValue makes deserialization fail instead of
    /// wrapping.
    /// </summary>
    [JsonPropertyName("fileSize")]
    public int FileSize { get; set; }

    [JsonPropertyName("absoluteUrl")]
    public string AbsoluteUrl { get; set; }
}
