/*
 * Shapes for reading an update catalogue with System.Text.Json: a ProductCollection holds
 * products, and each product lists its OTA updates with version bounds, a checksum and release
 * notes. JSON keys come from the attributes, not from the C# property names.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Services.Product.Software;
using OneApp.Play.Managers.DFU.Exceptions;
using System.Text.Json.Serialization;

namespace OneApp.Play.Managers.DFU;

internal class OtaUpdate
{
    [JsonPropertyName("identifier")]
    public string Identifier { get; set; }

    [JsonPropertyName("version")]
    public string Version { get; set; }

    [JsonPropertyName("minimum_existing_version")]
    public string MinimumExistingVersion { get; set; }

    [JsonPropertyName("maximum_existing_version")]
    public string MaximumExistingVersion { get; set; }

    /// <summary>
    /// Typed as object[], so System.Text.Json fills the elements with JsonElement values rather
    /// than a specific type.
    /// </summary>
    [JsonPropertyName("hardware_versions")]
    public object[] HardwareVersions { get; set; }

    [JsonPropertyName("md5")]
    public string Md5 { get; set; }

    [JsonPropertyName("updatetype")]
    public string UpdateType { get; set; }

    [JsonPropertyName("release_notes")]
    public string ReleaseNotes { get; set; }

    /// <summary>
    /// Ignored in both directions, so it is never read from or written to JSON and has to be set in
    /// code.
    /// </summary>
    [JsonIgnore]
    public string Url { get; set; }
}

internal class Product
{
    [JsonPropertyName("identifier")]
    public string Identifier { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    /// <summary>
    /// WhenWritingNull only affects writing: a null value is left out of the output, while reading
    /// still fills it when the key is present.
    /// </summary>
    [JsonPropertyName("latest_firmware_identifier")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string LatestFirmwareIdentifier { get; set; }

    [JsonPropertyName("connect_power_markdown")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string ConnectPowerMarkdown { get; set; }

    [JsonPropertyName("dfu_steps_markdown")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string DfuStepsMarkdown { get; set; }

    [JsonPropertyName("ota_updates")]
    public OtaUpdate[] OtaUpdates { get; set; }
}

internal class ProductCollection
{
    [JsonPropertyName("products")]
    public Product[] Products { get; set; }
}
