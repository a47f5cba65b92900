using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Device.Profiles.Network.Service;

/// <summary>
/// The state of one service the product reaches over the network.
/// </summary>
public class NetworkService : IProductNetworkService
{
    [JsonPropertyName("status")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<NetworkServiceStatus>))]
    public NetworkServiceStatus Status { get; set; }

    public override string ToString() => Status.ToString();
}
