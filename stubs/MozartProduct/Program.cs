// Stand-in for a Mozart product: its HTTP API under /api/v1 and its WebSocket notifications at
// /api/v1/notifications on its own loopback address, port 80, and its mDNS advert of _belrera._tcp.
// with the TXT keys the app reads (wa MAC, tn type number, in item number, sn serial, fv software
// version, fn friendly name).
// Usage: dotnet run --project stubs/MozartProduct -- --type 1800 --serial MZ0001 --address 127.0.0.2
//   [--item 1200298] [--version 2.0.0] [--update 2.1.0] [--name "Living room"] [--port 80] [--reboot 90]
//   [--peers 127.0.0.8,...] (the products it sees for a speaker link)
//   [--microphone 0,3] (where its calibration microphone stands, x,y metres from the product, which faces +y)
using System.Net;
using Makaretu.Dns;
using MozartProduct;

var options = Options.Parse(args);
var product = new Product(options);
var app = Routes.Build(product, $"http://{options.Address}:{options.Port}");
app.Start();

var discovery = new ServiceDiscovery();
ServiceProfile Profile()
{
    var profile = new ServiceProfile($"mozart-{options.Serial}", "_belrera._tcp", (ushort)options.Port, new[] { IPAddress.Parse(options.Address) });
    foreach (var (key, value) in product.TxtRecords())
    {
        profile.AddProperty(key, value);
    }
    return profile;
}
var profile = Profile();
discovery.Advertise(profile);
discovery.Announce(profile);
// A reboot takes the product off the network (its mDNS answers no one) for --reboot seconds; it comes
// back announcing the software version it runs then.
product.Rebooting += () => _ = Task.Run(async () =>
{
    discovery.Unadvertise(profile);
    discovery.Dispose();
    await Task.Delay(TimeSpan.FromSeconds(options.RebootSeconds));
    discovery = new ServiceDiscovery();
    profile = Profile();
    discovery.Advertise(profile);
    discovery.Announce(profile);
});
Console.WriteLine($"Mozart product stand-in {options.Serial} (type {options.TypeNumber}, JabberId {product.JabberId}) on {string.Join(", ", app.Urls)}, advertised as {profile.FullyQualifiedName}");
app.WaitForShutdown();
discovery.Unadvertise(profile);
discovery.Dispose();

namespace MozartProduct
{
    public record Options(string TypeNumber, string Serial, string Address, string ItemNumber, string Version, string Update, string Name, int Port, string[] PowerLink, int RebootSeconds, string[] Peers, double[] Microphone)
    {
        public static Options Parse(string[] args)
        {
            var values = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                values[args[i].TrimStart('-')] = args[i + 1];
            }
            string Get(string key, string fallback = null) => values.TryGetValue(key, out var value) ? value : fallback
                ?? throw new ArgumentException($"--{key} is needed: --type TYPENUMBER --serial SERIAL --address 127.0.0.x");
            string version = Get("version", "2.0.0");
            var v = System.Version.Parse(version);
            return new Options(Get("type"), Get("serial"), Get("address"), Get("item", "1200298"), version,
                Get("update", $"{v.Major}.{v.Minor + 1}.0"), Get("name", ""), int.Parse(Get("port", "80")),
                Get("powerlink", "").Split(',', StringSplitOptions.RemoveEmptyEntries), int.Parse(Get("reboot", "90")),
                Get("peers", "").Split(',', StringSplitOptions.RemoveEmptyEntries),
                Get("microphone", "0,3").Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray());
        }
    }
}
