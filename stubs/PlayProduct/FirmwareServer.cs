// Part of the Play device stand-in: the Play firmware storage the app reads its update manifest from
// (ONEAPP_PLAY_FIRMWARE_BASE_URL, by default the storage host in FirmwareUpdateCheckManager). Each bucket's
// "ota_production.json" lists the products (by the app's Play type name, e.g. "ca18") and their
// software; "firmwares/{identifier}.dfu" is the image, whose first line is its version. Start:
//   dotnet stubs/PlayProduct/bin/Debug/net10.0/PlayProduct.dll --urls http://127.0.0.1:5091/ [--product ca18] [--version 2.0.0]
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace PlayProduct;

public static class FirmwareServer
{
    public static void Main(string[] args)
    {
        string Option(string name, string fallback) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault() ?? fallback;
        var url = Option("--urls", "http://127.0.0.1:5091/").TrimEnd('/') + "/";
        var product = Option("--product", "ca18");
        var version = Option("--version", "2.0.0");
        var identifier = $"{product}-{version}";
        // An image of 4 KiB: its version, then filler.
        var image = Encoding.UTF8.GetBytes(version + "\n").Concat(Enumerable.Range(0, 4096).Select(i => (byte)i)).Take(4096).ToArray();
        var manifest = JsonSerializer.Serialize(new
        {
            products = new[]
            {
                new
                {
                    identifier = product,
                    name = product.ToUpperInvariant(),
                    latest_firmware_identifier = identifier,
                    ota_updates = new[] { new { identifier, version, md5 = Convert.ToHexString(MD5.HashData(image)).ToLowerInvariant(), updatetype = "dfu", release_notes = $"Software {version}." } },
                },
            },
        });

        using var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Console.WriteLine($"Play firmware storage on {url} ({identifier})");
        while (true)
        {
            var context = listener.GetContext();
            var path = context.Request.Url!.AbsolutePath;
            byte[] body = path.EndsWith("/ota_production.json") ? Encoding.UTF8.GetBytes(manifest)
                : path.EndsWith($"/firmwares/{identifier}.dfu") ? image : null;
            context.Response.StatusCode = body is null ? 404 : 200;
            context.Response.OutputStream.Write(body ?? []);
            context.Response.Close();
            Console.WriteLine($"{context.Request.HttpMethod} {path} {context.Response.StatusCode}");
        }
    }
}
