// Stand-in for a Dratedex "BNR" product: the device service (RalvinexDevice: device, name and the
// profiles), the security session the credentials go through (RalvinexSecurity) and the ping.
// Bodies are shaped as the app's Dratedex API classes read them; links are absolute paths.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace DratedexProduct;

public static class DeviceRoutes
{
    const string Dev = "/RalvinexDevice/";

    static JsonObject Link(string href) => new() { ["href"] = href };
    static JsonObject Links(params (string Rel, string Href)[] links)
    {
        var o = new JsonObject();
        foreach (var (rel, href) in links) o[rel] = Link(href);
        return o;
    }

    public static void Map(WebApplication app, Product p, Action renamed)
    {
        app.MapGet("/Ping", () => Results.Ok());

        app.MapGet(Dev + "device", () => Json(DeviceBody(p)));
        app.MapGet(Dev + "device/peripherals", () => Json(new JsonObject { ["peripherals"] = new JsonArray() }));
        app.MapPut(Dev + "device/productFriendlyName", async (HttpRequest r) =>
        {
            var body = await Body(r);
            var name = body?["productFriendlyName"]?["productFriendlyName"]?.GetValue<string>();
            if (string.IsNullOrWhiteSpace(name)) return Results.BadRequest();
            lock (p.Gate) p.FriendlyName = name;
            renamed();
            p.Raise("SYSTEM_PRODUCT_CHANGED", new JsonObject { ["jid"] = p.Jid, ["friendlyName"] = name });
            return Json(DeviceBody(p));
        });

        // Power
        app.MapGet(Dev + "powerManagementProfile", () => Json(new JsonObject
        {
            ["powerManagement"] = new JsonObject
            {
                ["standby"] = new JsonObject { ["powerState"] = p.PowerState, ["_links"] = Links(("/relation/modify", Dev + "powerManagementProfile/powerManagement/standby")) },
                ["proximitySensor"] = new JsonObject { ["sensor"] = p.ProximitySensor, ["_links"] = Links(("/relation/modify", Dev + "powerManagementProfile/powerManagement/proximitySensor")) }
            }
        }));
        app.MapPut(Dev + "powerManagementProfile/powerManagement/standby", async (HttpRequest r) =>
        {
            var state = (await Body(r))?["standby"]?["powerState"]?.GetValue<string>();
            if (state is not ("on" or "standby" or "allStandby" or "reboot")) return Results.BadRequest();
            Zone.SetPower(p, state);
            return Results.Ok();
        });
        app.MapPut(Dev + "powerManagementProfile/powerManagement/proximitySensor", async (HttpRequest r) =>
        {
            var sensor = (await Body(r))?["proximitySensor"]?["sensor"]?.GetValue<string>();
            if (sensor is not ("on" or "off")) return Results.BadRequest();
            p.ProximitySensor = sensor;
            return Results.Ok();
        });

        // Software update
        app.MapGet(Dev + "softwareUpdateProfile", () => Json(SoftwareUpdateBody(p)));
        app.MapPut(Dev + "softwareUpdateProfile/softwareUpdate/state", async (HttpRequest r) =>
        {
            var state = (await Body(r))?["state"]?["state"]?.GetValue<string>();
            return SoftwareUpdate.Request(p, state) ? Results.Ok() : Results.BadRequest();
        });
        app.MapPut(Dev + "softwareUpdateProfile/softwareUpdate/mode", async (HttpRequest r) =>
        {
            var mode = (await Body(r))?["mode"]?["mode"]?.GetValue<string>();
            if (mode is not ("manual" or "automatic")) return Results.BadRequest();
            p.UpdateMode = mode;
            return Results.Ok();
        });

        // Network and Wi-Fi credentials
        const string wireless = Dev + "networkSettingsProfile/networkSettings/interfaces/wireless";
        app.MapGet(Dev + "networkSettingsProfile", () =>
        {
            var wifi = new JsonObject { ["status"] = p.WirelessStatus, ["_links"] = Links(("/relation/networks", wireless + "/networks")) };
            if (p.WirelessStatus == "connected")
                wifi["activeNetwork"] = new JsonObject { ["ssid"] = p.Ssid, ["quality"] = "good", ["rssi"] = -40, ["ipv4"] = new JsonObject { ["address"] = Program.Address } };
            return Json(new JsonObject
            {
                ["networkSettings"] = new JsonObject
                {
                    ["activeInterface"] = p.ActiveInterface,
                    ["interfaces"] = new JsonObject
                    {
                        ["wired"] = new JsonObject { ["status"] = p.ActiveInterface == "wired" ? "connected" : "inactive", ["ipv4"] = new JsonObject { ["address"] = p.ActiveInterface == "wired" ? Program.Address : "" } },
                        ["wireless"] = wifi
                    }
                },
                ["networkStatus"] = new JsonObject
                {
                    ["ralvinexPortal"] = new JsonObject { ["status"] = "ok" }, ["deezer"] = new JsonObject { ["status"] = "ok" }, ["tuneIn"] = new JsonObject { ["status"] = "ok" }
                }
            });
        });
        app.MapGet(wireless + "/networks", () => Json(new JsonObject
        {
            ["network"] = new JsonArray(p.Networks.Select(n => (JsonNode)new JsonObject
            {
                ["ssid"] = n.Ssid, ["encryption"] = n.Encryption, ["rssi"] = n.Rssi, ["quality"] = n.Rssi > -50 ? "good" : "fair",
                ["_links"] = Links(("/relation/modify", wireless + "/networks/" + Uri.EscapeDataString(n.Ssid)))
            }).ToArray())
        }));
        app.MapPut(wireless + "/networks/{ssid}", async (string ssid, HttpRequest r) =>
        {
            var network = (await Body(r))?["network"];
            if (p.Networks.All(n => n.Ssid != ssid)) return Results.NotFound();
            var passphrase = Decrypt(p, network?["sessionId"]?.GetValue<string>(), network?["passphrase"]?.GetValue<string>());
            if (passphrase == null) return Error(403, "forbidden", "no security session");
            lock (p.Gate)
            {
                p.Ssid = ssid;
                p.WifiPassphrase = passphrase;
                p.WirelessStatus = "connected";
                p.ActiveInterface = "wireless";
            }
            Console.WriteLine($"joined Wi-Fi {ssid}");
            return Results.Ok();
        });

        // Streaming and cloud credentials
        app.MapGet(Dev + "credentialProfile", () => Json(new JsonObject
        {
            ["deezer"] = Platform(p, "deezer"), ["tuneIn"] = Platform(p, "tuneIn"), ["ralvinexCloud"] = Platform(p, "ralvinexCloud")
        }));
        foreach (var platform in p.Accounts.Keys)
        {
            app.MapGet(Dev + "credentialProfile/" + platform, () => Json(Platform(p, platform)));
            app.MapPost(Dev + "credentialProfile/" + platform, async (HttpRequest r) =>
            {
                var account = Account(p, (await Body(r))?["account"]);
                if (account == null) return Error(403, "forbidden", "no security session");
                lock (p.Gate) { p.Accounts[platform].Clear(); p.Accounts[platform].Add(account); }
                return Json(new JsonObject { ["account"] = AccountBody(platform, 0, account) });
            });
            app.MapPut(Dev + "credentialProfile/" + platform + "/{index:int}", async (int index, HttpRequest r) =>
            {
                if (index >= p.Accounts[platform].Count) return Results.NotFound();
                var account = Account(p, (await Body(r))?["account"]);
                if (account == null) return Error(403, "forbidden", "no security session");
                lock (p.Gate) p.Accounts[platform][index] = account;
                return Json(new JsonObject { ["account"] = AccountBody(platform, index, account) });
            });
        }

        // Security session: the app's RSA public key seals a fresh AES key and IV.
        app.MapPost("/RalvinexSecurity/Sessions", async (HttpRequest r) =>
        {
            var pem = (await Body(r))?["publicKey"]?.GetValue<string>();
            if (pem == null) return Results.BadRequest();
            using var rsa = RSA.Create();
            rsa.ImportFromPem(pem);
            var keyAndIv = RandomNumberGenerator.GetBytes(32);
            var id = Guid.NewGuid().ToString("N");
            lock (p.Gate) p.Sessions[id] = keyAndIv;
            return Json(new JsonObject
            {
                ["session"] = new JsonObject { ["sessionId"] = id, ["sessionKeyAndIv"] = Convert.ToBase64String(rsa.Encrypt(keyAndIv, RSAEncryptionPadding.Pkcs1)) }
            });
        });
    }

    public static JsonObject DeviceBody(Product p) => new()
    {
        ["anonymousProductId"] = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(p.Jid)))[..32].ToLowerInvariant(),
        ["productId"] = new JsonObject { ["productType"] = p.ProductType, ["typeNumber"] = p.TypeNumber, ["itemNumber"] = p.ItemNumber, ["serialNumber"] = p.Serial },
        ["software"] = new JsonObject { ["version"] = p.SoftwareVersion },
        ["hardware"] = new JsonObject { ["mac"] = p.Mac, ["serial"] = p.Serial, ["type"] = p.TypeNumber, ["item"] = p.ItemNumber, ["version"] = "1" },
        ["productFriendlyName"] = new JsonObject
        {
            ["productFriendlyName"] = p.FriendlyName,
            ["_capabilities"] = new JsonObject { ["editable"] = new JsonArray("productFriendlyName") }
        }
    };

    public static JsonObject SoftwareUpdateBody(Product p)
    {
        var state = new JsonObject { ["state"] = p.UpdateState, ["_links"] = Links(("/relation/modify", Dev + "softwareUpdateProfile/softwareUpdate/state")) };
        if (p.UpdateState is "updateAvailable" or "downloading" or "downloaded" or "installing")
            state["updateInfo"] = new JsonObject { ["version"] = p.AvailableVersion };
        return new JsonObject
        {
            ["softwareUpdate"] = new JsonObject
            {
                ["state"] = state,
                ["mode"] = new JsonObject { ["mode"] = p.UpdateMode, ["_links"] = Links(("/relation/modify", Dev + "softwareUpdateProfile/softwareUpdate/mode")) },
                ["releaseDescription"] = new JsonObject { ["longDescription"] = $"Software {p.AvailableVersion}" }
            }
        };
    }

    static JsonObject Platform(Product p, string platform)
    {
        var accounts = new JsonArray();
        lock (p.Gate)
            for (int i = 0; i < p.Accounts[platform].Count; i++) accounts.Add(AccountBody(platform, i, p.Accounts[platform][i]));
        return new JsonObject { ["account"] = accounts, ["_links"] = Links(("/relation/create", Dev + "credentialProfile/" + platform)) };
    }

    // What the product tells of an account: the user name, never the secrets.
    static JsonObject AccountBody(string platform, int index, JsonObject account) => new()
    {
        ["username"] = account["username"]?.DeepClone(),
        ["_links"] = Links(("/relation/modify", $"{Dev}credentialProfile/{platform}/{index}"))
    };

    // An account sent through a security session: its passphrase and token are decrypted and kept.
    static JsonObject Account(Product p, JsonNode sent)
    {
        var session = sent?["sessionId"]?.GetValue<string>();
        string passphrase = null, token = null;
        if (sent?["passphrase"] is { } sealedPassphrase && (passphrase = Decrypt(p, session, sealedPassphrase.GetValue<string>())) == null) return null;
        if (sent?["token"] is { } sealedToken && (token = Decrypt(p, session, sealedToken.GetValue<string>())) == null) return null;
        return new JsonObject { ["username"] = sent?["username"]?.DeepClone(), ["passphrase"] = passphrase, ["token"] = token };
    }

    static string Decrypt(Product p, string session, string sealedText)
    {
        byte[] keyAndIv;
        lock (p.Gate) if (session == null || sealedText == null || !p.Sessions.TryGetValue(session, out keyAndIv)) return null;
        try
        {
            using var aes = Aes.Create();
            aes.Key = keyAndIv[..^16];
            aes.IV = keyAndIv[^16..];
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(sealedText), aes.IV));
        }
        catch (CryptographicException) { return null; }
        catch (FormatException) { return null; }
    }

    public static async Task<JsonNode> Body(HttpRequest r)
    {
        using var reader = new StreamReader(r.Body);
        var text = await reader.ReadToEndAsync();
        try { return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text); }
        catch (System.Text.Json.JsonException) { return null; }
    }

    public static IResult Json(JsonNode body) => Results.Content(body.ToJsonString(), "application/json");

    public static IResult Error(int status, string type, string message) =>
        Results.Content(new JsonObject { ["error"] = new JsonObject { ["type"] = type, ["message"] = message } }.ToJsonString(), "application/json", statusCode: status);
}
