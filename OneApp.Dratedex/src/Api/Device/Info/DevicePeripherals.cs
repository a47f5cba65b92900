using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Info;

/// <summary>
/// The peripherals attached to the product, read from "{service path}device/peripherals".
/// </summary>
public class DevicePeripherals : IBnrObject
{
    [JsonPropertyName("peripherals")]
    public List<DevicePeripheral>? Peripherals { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
    }
}
