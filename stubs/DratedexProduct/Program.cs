// Stand-in for a Dratedex "BNR" product: an HTTP server on its own loopback address, the long-poll
// notification stream, and an mDNS advert of _belsabex._tcp. (plus _ralvinex_settings._tcp. in setup
// mode) through Makaretu.Dns.Multicast.
// Usage: dotnet run --project stubs/DratedexProduct -- --address 127.0.0.10 [--port 8080] [--type 1810]
//        [--item 1200298] [--serial 30000001] [--product-type TelveRoA9Mk2] [--name Dratedex]
//        [--version 1.0.0] [--update-to 2.0.0] [--peers JID[=ADDRESS:PORT],...] [--setup]
using System.Net;
using System.Text;
using DratedexProduct;

public static class Program
{
    public static string Address { get; private set; } = "127.0.0.10";

    public static void Main(string[] args)
    {
        string Arg(string name, string fallback)
        {
            int at = Array.IndexOf(args, "--" + name);
            return at >= 0 && at + 1 < args.Length ? args[at + 1] : fallback;
        }

        Address = Arg("address", Address);
        int port = int.Parse(Arg("port", "8080"));
        var product = new Product
        {
            TypeNumber = Arg("type", "1810"),
            ItemNumber = Arg("item", "1200298"),
            Serial = Arg("serial", "30000001"),
            ProductType = Arg("product-type", "TelveRoA9Mk2"),
            FriendlyName = Arg("name", "Dratedex"),
            SoftwareVersion = Arg("version", "1.0.0"),
            SetupMode = args.Contains("--setup"),
        };
        product.AvailableVersion = Arg("update-to", "2.0.0");
        // The MAC address the cloud's list gives the product: the first six bytes of the MD5 of its serial.
        product.Mac = string.Join(":", System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(product.Serial)).Take(6).Select(b => b.ToString("x2")));
        product.AddDefaultSources();
        // Each peer JID[=ADDRESS:PORT]: a peer with its address is told when it joins or leaves this one's experience.
        foreach (var peer in Arg("peers", "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split('=', 2)))
        {
            product.Peers.Add(peer[0]);
            if (peer.Length == 2) product.PeerAddresses[peer[0]] = peer[1];
        }

        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.WebHost.ConfigureKestrel(k =>
        {
            k.Listen(IPAddress.Parse(Address), port);
            // In setup mode its settings web pages answer on port 80 too (SetupPages.cs).
            if (product.SetupMode) k.Listen(IPAddress.Parse(Address), 80);
        });
        var app = builder.Build();

        Advert advert = null;
        app.Use(async (context, next) =>
        {
            context.Response.Headers["Device-Jid"] = product.Jid;
            Console.WriteLine($"{context.Request.Method} {context.Request.Path}{context.Request.QueryString}");
            await next();
        });
        app.MapGet("/RalvinexNotify/Notifications", (HttpContext context) => Notify(context, product));
        DeviceRoutes.Map(app, product, () => advert?.Update());
        Zone.Map(app, product);
        Sound.Map(app, product);
        Home.Map(app, product);
        SetupPages.Map(app, product);

        app.Start();
        advert = new Advert(product, IPAddress.Parse(Address), port);
        Console.WriteLine($"Dratedex product {product.ProductType} {product.Jid} \"{product.FriendlyName}\" on http://{Address}:{port}{(product.SetupMode ? " (setup mode)" : "")}");
        app.WaitForShutdown();
        advert.Dispose();
    }

    // One JSON notification a line, kept open; a blank line every few seconds keeps the app's read alive.
    static async Task Notify(HttpContext context, Product product)
    {
        context.Response.ContentType = "application/json";
        var reader = product.Listen();
        var token = context.RequestAborted;
        try
        {
            await Write(context, product.NotificationLine("VOLUME", product.VolumeData()));
            while (!token.IsCancellationRequested)
            {
                using var wait = CancellationTokenSource.CreateLinkedTokenSource(token);
                wait.CancelAfter(TimeSpan.FromSeconds(4));
                try
                {
                    var line = await reader.ReadAsync(wait.Token);
                    await Write(context, line);
                }
                catch (OperationCanceledException) when (!token.IsCancellationRequested)
                {
                    await context.Response.Body.WriteAsync("\r\n"u8.ToArray(), token);
                    await context.Response.Body.FlushAsync(token);
                }
            }
        }
        catch (OperationCanceledException) { }
        catch (IOException) { }
        finally { product.StopListening(reader); }
    }

    static async Task Write(HttpContext context, string line)
    {
        await context.Response.Body.WriteAsync(Encoding.UTF8.GetBytes(line + "\r\n"), context.RequestAborted);
        await context.Response.Body.FlushAsync(context.RequestAborted);
    }
}
