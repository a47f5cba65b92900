/*
 * Describes one partition as read from or written to JSON: its length, partition type, name, and a
 * checksum hash with the method that produced it. ToString shows the name and hash.
 * CreateCopyForTest copies every field and can append "1" to the hash, so the copy's checksum
 * differs.
 */
using System.Text.Json.Serialization;
using OneApp.Syrotec.Ble.Protocol;

namespace OneApp.Syrotec.DFU;

public class Partition {
    [JsonPropertyName("length")]
    public int Length { get; set; }

    [JsonPropertyName("type")]
    public ralvinexPartitiont Type { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("checksumHash")]
    public string ChecksumHash { get; set; }

    /// <summary>
    /// Serialized as the enum member's name string through JsonStringEnumConverter. Type has no
    /// converter attribute.
    /// </summary>
    [JsonPropertyName("checksumMethod")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public checksumMethodt ChecksumMethod { get; set; }

    public override string ToString() {
        return $"{Name}: cheksum={ChecksumHash}";
    }

    /// <summary>
    /// Create a copy of the partition to use in update tests.
    /// </summary>
    public Partition CreateCopyForTest(bool changeChecksum) =>
        new() {
            Length = Length,
            ChecksumHash = changeChecksum ? $"{ChecksumHash}1" : ChecksumHash,
            ChecksumMethod = ChecksumMethod,
            Name = Name,
            Type = Type,
        };
}
