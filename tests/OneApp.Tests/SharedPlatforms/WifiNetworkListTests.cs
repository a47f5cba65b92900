using System.Text.Json;
using OneApp.SharedPlatforms.Models.Ble;
using Xunit;

namespace OneApp.Tests.SharedPlatforms;

public class WifiNetworkListTests
{
    [Fact]
    public void RssiIsReadAsNumberOrStringAndEmptyStringAsNull()
    {
        const string json = "{\"WifiList\":[" +
            "{\"ssid\":\"Home\",\"bssid\":\"aa\",\"rssi\":\"-61\",\"encryption\":\"wpa2\"}," +
            "{\"ssid\":\"Office\",\"bssid\":\"bb\",\"rssi\":-70,\"encryption\":\"none\"}," +
            "{\"ssid\":\"Guest\",\"bssid\":\"cc\",\"rssi\":\"\",\"encryption\":\"none\"}]}";

        var list = JsonSerializer.Deserialize<WifiNetworkList>(json)!.WifiList.ToList();

        Assert.Equal(new int?[] { -61, -70, null }, list.Select(network => network.Rssi));
    }
}
