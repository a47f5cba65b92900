using System.Diagnostics;
using OneApp.Core.Models.Product;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// The Dratedex product's stand-in (stubs/DratedexProduct) as its own process on its loopback address,
/// port 8080; killed on dispose. Info is the product as the cloud's device list gives it to the app.
/// </summary>
internal sealed class DratedexStandIn : IDisposable
{
    private readonly Process _process;

    public DratedexStandIn(string address, string serial, params string[] more)
    {
        var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var root = bin;
        while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "DratedexProduct")))
        {
            root = root.Parent!;
        }

        var dll = Path.Combine(root.FullName, "stubs", "DratedexProduct", "bin", bin.Parent!.Name, bin.Name, "DratedexProduct.dll");
        var start = new ProcessStartInfo("dotnet") { ArgumentList = { dll, "--address", address, "--serial", serial }, RedirectStandardOutput = true };
        foreach (var arg in more)
        {
            start.ArgumentList.Add(arg);
        }

        _process = Process.Start(start)!;
        string? line;
        while ((line = _process.StandardOutput.ReadLine()) != null && !line.StartsWith("Dratedex product"))
        {
        }

        Log = [];
        Task.Run(() =>
        {
            while (_process.StandardOutput.ReadLine() is { } next)
            {
                lock (Log) Log.Add(next);
            }
        });
        var type = Array.IndexOf(more, "--type") is var at and >= 0 ? more[at + 1] : "1810";
        Info = new ProductInfo
        {
            IpAddress = address, HttpPort = 8080, Serial = serial, TypeNumber = type, ItemNumber = "1200298",
            JabberId = $"{type}.1200298.{serial}@products.vendor.example", FriendlyName = "Dratedex", SoftwareVersion = "1.0.0"
        };
    }

    public ProductInfo Info { get; }

    /// <summary>What the stand-in printed: the requests it took and the notifications it raised.</summary>
    private List<string> Log { get; }

    /// <summary>Its output is read as it comes: a line printed just before may take a moment to be in.</summary>
    public bool Printed(string text)
    {
        for (var tried = 0; tried < 50; tried++, Thread.Sleep(100))
        {
            lock (Log) if (Log.Any(l => l.Contains(text))) return true;
        }
        return false;
    }

    public void Dispose()
    {
        _process.Kill(entireProcessTree: true);
        _process.Dispose();
    }
}
