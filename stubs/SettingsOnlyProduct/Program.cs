// Stand-in for a legacy "settings only" product: the web pages the app's SettingsOnlyProductApi
// reads and posts (/1000/*.asp, /goform/*) and its root page (the app's ping), on port 80 of its
// own loopback address, with the bodies the app parses: `<update id="webdata"><value id="..">..`
// for the parameters, `{ssid}::({encryption})zirgtspghwq` for the network list and
// `<profile>{ssid}</profile>` for the kept profiles. Plus its mDNS advert (Advert.cs); state in
// LegacyState.cs.
// Usage: dotnet run --project stubs/SettingsOnlyProduct -- [--ip 127.0.0.30] [--serial 33000001]
//   [--type 1820] [--item 1200298] [--name A9] [--version 3.2.1]
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using SettingsOnlyProduct;

var options = new Dictionary<string, string>();
for (var i = 0; i + 1 < args.Length; i += 2)
{
    options[args[i].TrimStart('-')] = args[i + 1];
}
string Option(string name, string fallback) => options.TryGetValue(name, out var value) ? value : fallback;
var state = new LegacyState
{
    Ip = Option("ip", "127.0.0.30"),
    Port = int.Parse(Option("port", "80")),
    Serial = Option("serial", "33000001"),
    TypeNumber = Option("type", "1820"),
    ItemNumber = Option("item", "1200298"),
    SoftwareVersion = Option("version", "3.2.1"),
    FriendlyName = Option("name", "A9"),
};
// The MAC address the cloud stand-in gives a product: the first six bytes of the MD5 of its serial.
state.Mac = Option("mac", string.Join(":", System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(state.Serial)).Take(6).Select(b => b.ToString("x2"))));

var builder = WebApplication.CreateBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.UseUrls($"http://{state.Ip}:{state.Port}");
var app = builder.Build();
using var advert = new Advert(state);

app.Use(async (http, next) =>
{
    Console.WriteLine($"{http.Request.Method} {http.Request.Path}{http.Request.QueryString}");
    await next(http);
});

IResult Page(string body) => Results.Text(body, "text/html", Encoding.UTF8);

app.MapMethods("/", ["GET", "HEAD"], () =>
{
    lock (state.Lock) return Page($"<html><head><title>{WebUtility.HtmlEncode(state.FriendlyName)}</title></head><frameset cols=\"200,*\"><frame src=\"/1000/Bo_left.asp\"><frame src=\"/1000/Bo_status_info.asp\"></frameset></html>");
});

// The parameter request comes as the multipart field "message"; its reply is read from the results page.
app.MapPost("/goform/formPostRegister220Message", async (HttpRequest request) =>
{
    if (!request.HasFormContentType)
    {
        return Results.BadRequest();
    }
    var message = (await request.ReadFormAsync())["message"].ToString();
    var match = Regex.Match(message, "<request id=\"(?<id>[^\"]*)\"><cmd id=\"getparam\">(?<what>[^<]*)</cmd></request>");
    if (!match.Success)
    {
        return Results.BadRequest();
    }
    lock (state.Lock) state.RegisteredRequest = match.Groups["id"].Value;
    return Page("OK");
});

app.MapGet("/1000/Bo_showresults_221.asp", () =>
{
    lock (state.Lock)
    {
        if (state.RegisteredRequest == null)
        {
            return Page(string.Empty);
        }
        var values = string.Concat(state.Parameters().Select(p => $"<value id=\"{p.Id}\">{WebUtility.HtmlEncode(p.Value)}</value>"));
        return Page($"<update id=\"{state.RegisteredRequest}\">{values}</update>");
    }
});

app.MapGet("/1000/wrapper_search_wireless_networks.asp", () =>
{
    lock (state.Lock)
    {
        state.ScannedNetworks.Clear();
        state.ScannedNetworks.AddRange(state.NetworksInRange);
    }
    return Page("searching");
});

app.MapGet("/1000/wrapper_networks_list.asp", () =>
{
    lock (state.Lock) return Page(string.Concat(state.ScannedNetworks.Select(n => $"{WebUtility.HtmlEncode(n.Ssid)}::({n.Encryption})zirgtspghwq")));
});

app.MapGet("/1000/wrapper_networks_list_profiles.asp", () =>
{
    lock (state.Lock) return Page(string.Join("\n", state.Profiles.Values.Select(p => $"<profile>{WebUtility.HtmlEncode(p.Network.Ssid)}</profile>")));
});

// SSID comes as "{ssid}({encryption})"; the product keeps the profile and joins that network.
app.MapPost("/goform/formHandlerConfigureProfileSettings", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var match = Regex.Match(form["SSID"].ToString(), @"^(?<ssid>.+)\((?<encryption>[^()]*)\)$");
    var profileName = form["ProfileName"].ToString();
    var passphrase = form["Passphrase"].ToString();
    if (!match.Success || string.IsNullOrEmpty(profileName) || passphrase != form["Passphrase1"].ToString())
    {
        return Results.BadRequest();
    }
    lock (state.Lock)
    {
        state.Profiles[profileName] = (new WifiNetwork(match.Groups["ssid"].Value, match.Groups["encryption"].Value), passphrase);
        state.JoinedSsid = match.Groups["ssid"].Value;
    }
    return Page("OK");
});

app.MapPost("/goform/formHandlerConfigureDMPName", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var name = form["DMPName"].ToString();
    if (string.IsNullOrWhiteSpace(name))
    {
        return Results.BadRequest();
    }
    lock (state.Lock) state.FriendlyName = name;
    advert.Publish();
    return Page("OK");
});

app.Start();
Console.WriteLine($"Legacy settings-only product stand-in {state.Serial} ({state.TypeNumber}.{state.ItemNumber}) on http://{state.Ip}:{state.Port}, advertised as _belsabex._tcp.");
app.WaitForShutdown();
