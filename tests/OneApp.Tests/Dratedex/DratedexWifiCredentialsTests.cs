using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using OneApp.Core.Models.Product;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Common.Cryptography;
using OneApp.Dratedex.Helpers.Security;
using OneApp.Dratedex.Managers;
using OneApp.Utilities;
using Xunit;

namespace OneApp.Tests.Dratedex;

public class DratedexWifiCredentialsTests
{
    private const string NetworksPath = "/RalvinexDevice/networkSettingsProfile/networkSettings/interfaces/wireless/networks";
    private const string HomePath = NetworksPath + "/Home";

    // Wi-Fi setup: the product's network gets the password encrypted with the session key the
    // product handed over in the key exchange, never in plain text.
    [Fact]
    public async Task TheWifiPasswordReachesTheProductEncryptedWithTheSessionKey()
    {
        var keyAndIv = RandomNumberGenerator.GetBytes(32);
        var http = new FakeProductHttp(
            new()
            {
                ["/RalvinexDevice/networkSettingsProfile"] =
                    "{\"networkSettings\":{\"activeInterface\":\"wired\",\"interfaces\":{\"wireless\":{\"status\":\"disconnected\"," +
                    "\"_links\":{\"/relation/networks\":{\"href\":\"" + NetworksPath + "\"}}}}}}",
                [NetworksPath] = "{\"network\":[{\"ssid\":\"Home\",\"encryption\":\"wpa2PskCcmp\",\"rssi\":-40," +
                                 "\"_links\":{\"/relation/modify\":{\"href\":\"" + HomePath + "\"}}}]}",
                [HomePath] = "{}"
            },
            respond: (method, path, body) =>
            {
                if (method != HttpMethod.Post || path != "/RalvinexSecurity/Sessions")
                    return null;

                using var rsa = RSA.Create();
                rsa.ImportFromPem(JsonDocument.Parse(body!).RootElement.GetProperty("publicKey").GetString());
                var sealedKey = Convert.ToBase64String(rsa.Encrypt(keyAndIv, RSAEncryptionPadding.Pkcs1));
                return "{\"session\":{\"sessionId\":\"s1\",\"sessionKeyAndIv\":\"" + sealedKey + "\"}}";
            });
        var api = new BnrProtocolApi(new ProductInfo { IpAddress = "127.0.0.1" }, http);
        var profile = (await api.DeviceApi.GetNetworkSettingsProfile().ExecuteAsync()).Body();
        var networks = (await profile.NetworkSettings.Interfaces.Wireless.BuildGetNetworksRequest().ExecuteAsync()).Body();

        var result = await new ProductSecurity(new SystemClock()).SetWifiCredentialsAsync(api, networks.NetworkList.Single(), "secret password");

        Assert.Equal(ProductCredentialsAssignmentResult.Assigned, result);
        var put = Assert.Single(http.Requests, r => r.Method == HttpMethod.Put);
        Assert.Equal(HomePath, put.Path);
        Assert.DoesNotContain("secret password", put.Body);
        var network = JsonDocument.Parse(put.Body!).RootElement.GetProperty("network");
        Assert.Equal("s1", network.GetProperty("sessionId").GetString());
        Assert.Equal("secret password", new AesKey(keyAndIv).Decrypt(network.GetProperty("passphrase").GetString()));
    }
}
