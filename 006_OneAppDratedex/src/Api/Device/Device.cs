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
    [JsonPropertyName("productId")]
    public DeviceProductId? ProductId { get; set; }

    [JsonPropertyName("software")]
    public DeviceSoftware? Software { get; set; }

    [JsonPropertyName("hardware")]
    public DeviceHardware? Hardware { get; set; }

    [JsonPropertyName("productFriendlyName")]
    public DeviceFriendlyName? ProductFriendlyName { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
    }
}
