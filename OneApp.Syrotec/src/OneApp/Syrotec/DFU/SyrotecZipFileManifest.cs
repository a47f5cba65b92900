using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Syrotec.Ble.Protocol;

namespace OneApp.Syrotec.DFU;

/// <summary>
/// Syrotec firmware file parser and validator
/// </summary>
internal class SyrotecZipFileManifest
{
    [JsonPropertyName("update")]
    public ManifestInfo Update { get; set; }

    internal static SyrotecZipFileManifest ParseFromString(string input)
    {
        var options = new JsonSerializerOptions
        {
            Converters =
            {
                new JsonStringEnumConverter()
            }
        };

        // Enums can appear as strings in the JSON. This returns null for a JSON null and throws on
        // malformed input.
        return JsonSerializer.Deserialize<SyrotecZipFileManifest>(input, options);

    }

    /// <summary>
    /// Throws on the first problem found. The default partition type counts as an invalid type, and every
    /// partition needs a checksum that is not blank.
    /// </summary>
    internal void Validate()
    {
        if (Update == null)
            throw new Exception("No Update section found in the manifest");

        if (Update.DfuId == 0)
            throw new Exception("Invalid DFU Id found in manifest");

        if (Update.Partitions == null || Update.Partitions.Length == 0)
            throw new Exception("No partitions found in manifest");

        foreach (Partition partition in Update.Partitions)
        {
            if (partition.Type == ralvinexPartitiont.ralvinexPartitiontdefault)
                throw new Exception($"Partition {partition.Name} found in manifest has invalid type: {partition.Type}");

            if (string.IsNullOrWhiteSpace(partition.ChecksumHash))
                throw new Exception($"Partition {partition.Name} found in manifest has missing checksum");
        }
    }
}
