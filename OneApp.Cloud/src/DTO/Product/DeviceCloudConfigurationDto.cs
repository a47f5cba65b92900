/*
 * Per-device configuration made of a role, a channel, a primary and its secondaries, image
 * settings nested as ProductImagesDto, and two display flags.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product;

internal class DeviceCloudConfigurationDto
{
    [JsonPropertyName("role")]
    public string Role { get; set; }

    [JsonPropertyName("channel")]
    public string Channel { get; set; }

    [JsonPropertyName("primary")]
    public string Primary { get; set; }

    /// <summary>
    /// This is null, not empty, when the field is missing, because no default list is set.
    /// </summary>
    [JsonPropertyName("secondaries")]
    public List<string> Secondaries { get; set; }

    [JsonPropertyName("productImages")]
    public ProductImagesDto ProductImages { get; set; }

    [JsonPropertyName("hideInAppList")]
    public bool HideInAppList { get; set; }

    [JsonPropertyName("isClassicsAdapterConnected")]
    public bool IsClassicsAdapterConnected { get; set; }
}
