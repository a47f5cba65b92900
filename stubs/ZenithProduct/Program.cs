// Stand-in for a Zenith product: the 14 operations of the app's ZenithRestApi under /api/v1 and
// the health path /api/v1/state, on port 80 of its own loopback address, JSON as the app reads it
// (camelCase, enums as their strings), plus its mDNS advert (Advert.cs). State in ZenithState.cs.
// Usage: dotnet run --project stubs/ZenithProduct -- [--ip 127.0.0.20] [--serial 32000001]
//   [--type 1706] [--item 1200298] [--name "Zenith"] [--version 1.0.0] [--released 1.1.0] [--media "TV,Kitchen"]
using System.Text.Json.Nodes;
using ZenithProduct;

var options = Options(args);
string Option(string name, string fallback) => options.TryGetValue(name, out var value) ? value : fallback;
var state = new ZenithState
{
    Ip = Option("ip", "127.0.0.20"),
    Port = int.Parse(Option("port", "80")),
    Serial = Option("serial", "32000001"),
    TypeNumber = Option("type", "1706"),
    ItemNumber = Option("item", "1200298"),
    DefaultName = Option("name", "Zenith"),
    SoftwareVersion = Option("version", "1.0.0"),
    ReleasedVersion = Option("released", null),
};
state.FriendlyName = state.DefaultName;
// The products it already drives (--media "Living room,Kitchen"), as an earlier remote setup left them.
state.MediaDevices.AddRange(Option("media", "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(n => new MediaDevice("zenithAPI", n, n.Replace(' ', '-').ToLowerInvariant() + ".local")));
state.ActiveMediaDevice = state.MediaDevices.FirstOrDefault();
// The MAC address the cloud stand-in gives a product: the first six bytes of the MD5 of its serial.
state.Mac = Option("mac", string.Join(":", System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(state.Serial)).Take(6).Select(b => b.ToString("x2"))));

var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.UseUrls($"http://{state.Ip}:{state.Port}");
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull);
var app = builder.Build();
using var advert = new Advert(state);

// Every call is logged; while rebooting the product answers nothing (the connection is dropped).
app.Use(async (http, next) =>
{
    Console.WriteLine($"{http.Request.Method} {http.Request.Path}{http.Request.QueryString}");
    bool rebooting;
    lock (state.Lock) rebooting = state.IsRebooting;
    if (rebooting)
    {
        http.Abort();
        return;
    }
    await next(http);
});

IResult Json(object value) => Results.Json(value);
async Task<JsonNode> Body(HttpRequest request) => await JsonNode.ParseAsync(request.Body);
JsonObject MediaJson(MediaDevice d) => new() { ["apiType"] = d.ApiType, ["friendlyName"] = d.FriendlyName, ["hostname"] = d.Hostname };
MediaDevice MediaFrom(JsonNode n) => new((string)n["apiType"] ?? "zenithAPI", (string)n["friendlyName"], (string)n["hostname"]);

app.MapGet("/api/v1/state", () =>
{
    lock (state.Lock) return Json(new { power = new { value = "on" }, softwareUpdate = new { value = state.UpdateState } });
});

app.MapGet("/api/v1/product/info", () =>
{
    lock (state.Lock)
    {
        return Json(new
        {
            name = new { friendlyName = state.FriendlyName },
            production = new
            {
                hardwareRevision = state.HardwareRevision,
                productDefaultName = state.DefaultName,
                typeNumber = state.TypeNumber,
                itemNumber = state.ItemNumber,
                serialNumber = state.Serial,
            }
        });
    }
});

app.MapPut("/api/v1/product/friendlyName", async (HttpRequest request) =>
{
    var name = (string)(await Body(request))?["friendlyName"];
    if (string.IsNullOrWhiteSpace(name))
    {
        return Results.BadRequest(new { errorMessage = "friendlyName is required" });
    }
    lock (state.Lock) state.FriendlyName = name;
    advert.Publish();
    return Results.NoContent();
});

app.MapGet("/api/v1/network/status", () => Json(new
{
    wireless = new
    {
        status = new { value = "connected" },
        ipInfo = new { ipAddress = state.Ip },
        networkInfo = new { quality = 90, rssiLevel = -48 },
    }
}));

app.MapPut("/api/v1/power/reboot", () =>
{
    lock (state.Lock) state.Reboot();
    return Results.NoContent();
});

app.MapPut("/api/v1/power/factoryReset", () =>
{
    lock (state.Lock) state.FactoryReset();
    advert.Publish();
    return Results.NoContent();
});

app.MapGet("/api/v1/diagnostics/battery", () =>
{
    lock (state.Lock) return Json(new { batteryLevelPercent = state.BatteryLevel, isCharging = state.IsCharging });
});

app.MapGet("/api/v1/devices/media/list", () =>
{
    lock (state.Lock) return Json(new JsonArray(state.MediaDevices.Select(d => (JsonNode)MediaJson(d)).ToArray()));
});

app.MapPut("/api/v1/devices/media/list", async (HttpRequest request) =>
{
    if (await Body(request) is not JsonArray list)
    {
        return Results.BadRequest(new { errorMessage = "a list of media devices is required" });
    }
    lock (state.Lock)
    {
        state.MediaDevices.Clear();
        state.MediaDevices.AddRange(list.Select(MediaFrom));
        if (state.ActiveMediaDevice != null && !state.MediaDevices.Contains(state.ActiveMediaDevice))
        {
            state.ActiveMediaDevice = null;
        }
    }
    return Results.NoContent();
});

app.MapDelete("/api/v1/devices/media/list", () =>
{
    lock (state.Lock)
    {
        state.MediaDevices.Clear();
        state.ActiveMediaDevice = null;
    }
    return Results.NoContent();
});

app.MapPut("/api/v1/devices/media/active", async (HttpRequest request) =>
{
    var device = MediaFrom(await Body(request) ?? new JsonObject());
    lock (state.Lock)
    {
        if (!state.MediaDevices.Contains(device))
        {
            return Results.NotFound(new { errorMessage = $"{device.FriendlyName} is not on the media list" });
        }
        state.ActiveMediaDevice = device;
    }
    return Results.NoContent();
});

app.MapGet("/api/v1/softwareupdate/status", () =>
{
    lock (state.Lock)
    {
        return Json(new { softwareVersion = state.SoftwareVersion, availableUpdate = state.AvailableUpdate, state = new { value = state.UpdateState } });
    }
});

app.MapGet("/api/v1/softwareupdate/settings", () =>
{
    lock (state.Lock) return Json(new { automaticUpdate = state.AutomaticUpdate });
});

app.MapPut("/api/v1/softwareupdate/settings", async (HttpRequest request) =>
{
    var automatic = (bool?)(await Body(request))?["automaticUpdate"];
    lock (state.Lock)
    {
        state.AutomaticUpdate = automatic ?? state.AutomaticUpdate;
        return Json(new { automaticUpdate = state.AutomaticUpdate });
    }
});

app.MapPost("/api/v1/softwareupdate/command", async (HttpRequest request) =>
{
    var command = (await Body(request))?.GetValue<string>();
    lock (state.Lock)
    {
        switch (command)
        {
            case "check":
                state.Check();
                return Results.NoContent();
            case "downloadInstall":
                return state.StartUpdate() ? Results.NoContent() : Results.Conflict(new { errorMessage = "no update to install" });
            default:
                return Results.BadRequest(new { errorMessage = $"unknown command {command}" });
        }
    }
});

app.Start();
Console.WriteLine($"Zenith product stand-in {state.Serial} ({state.TypeNumber}.{state.ItemNumber}) on http://{state.Ip}:{state.Port}, advertised as _zenith._tcp.");
app.WaitForShutdown();

static Dictionary<string, string> Options(string[] args)
{
    var options = new Dictionary<string, string>();
    for (var i = 0; i + 1 < args.Length; i += 2)
    {
        options[args[i].TrimStart('-')] = args[i + 1];
    }
    return options;
}
