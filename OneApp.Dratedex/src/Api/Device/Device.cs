using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device.Info;

namespace OneApp.Dratedex.Api.Device;

/// <summary>
/// The product's identity as read from "{service path}device": product id, software, hardware and
/// its friendly name (editable when the product sends capabilities for it).
/// </summary>
public class Device : IBnrObject
{
    /// <summary>
    /// The product's anonymous id (wire name derived from the member name).
    /// </summary>
    [JsonPropertyName("anonymousProductId")]
    public string? AnonymousProductId { get; set; }

    [JsonPropertyName("productId")]
    public ProductId? ProductId { get; set; }

    [JsonPropertyName("software")]
    public BnrSoftware? Software { get; set; }

    [JsonPropertyName("hardware")]
    public Hardware? Hardware { get; set; }

    [JsonPropertyName("productFriendlyName")]
    public DeviceFriendlyName? ProductFriendlyName { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
    }
}
