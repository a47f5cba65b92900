using System.Text.Json.Serialization;

namespace OneApp.Syrotec.DFU;

/// <summary>
/// The "update" section of a firmware package's manifest.json: the package's identity and its
/// partitions.
/// </summary>
internal class ManifestInfo
{
    [JsonPropertyName("version")]
    public string Version { get; set; }

    [JsonPropertyName("releaseDate")]
    public string ReleaseDate { get; set; }

    [JsonPropertyName("productType")]
    public string ProductType { get; set; }

    [JsonPropertyName("dfuId")]
    public uint DfuId { get; set; }

    [JsonPropertyName("partitions")]
    public Partition[] Partitions { get; set; }
}
