// Stand-in for a Dratedex "BNR" product: the settings web pages it serves on port 80 while in setup mode,
// as the app reads them (SettingsOnlyProductApi) for the Wi-Fi step of a product found over Bonjour: the
// network search, the network list (`{ssid}::({encryption})zirgtspghwq`) and the profile form that gives it
// the credentials, after which it joins that network.
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace DratedexProduct;

public static class SetupPages
{
    public static void Map(WebApplication app, Product p)
    {
        IResult Page(string body) => Results.Text(body, "text/html", Encoding.UTF8);
        app.MapGet("/1000/wrapper_search_wireless_networks.asp", () => Page("searching"));
        app.MapGet("/1000/wrapper_networks_list.asp", () =>
            Page(string.Concat(p.Networks.Select(n => $"{WebUtility.HtmlEncode(n.Ssid)}::({n.Encryption})zirgtspghwq"))));
        app.MapPost("/goform/formHandlerConfigureProfileSettings", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            var ssid = Regex.Match(form["SSID"].ToString(), @"^(?<ssid>.+)\([^()]*\)$").Groups["ssid"].Value;
            if (p.Networks.All(n => n.Ssid != ssid) || form["Passphrase"] != form["Passphrase1"]) return Results.BadRequest();
            lock (p.Gate)
            {
                p.Ssid = ssid;
                p.WifiPassphrase = form["Passphrase"];
                p.WirelessStatus = "connected";
                p.ActiveInterface = "wireless";
            }
            Console.WriteLine($"joined Wi-Fi {ssid}");
            return Page("OK");
        });
    }
}
