using System.Diagnostics;
using Microsoft.Maui.Dispatching;
using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Tests.Jobs;
using OneApp.Utilities.Threading;
using Xunit;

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

    /// <summary>
    /// The app from the start with these products on the account: signed in, its products read from the cloud and
    /// each found over mDNS; the first is the selected product.
    /// </summary>
    public static async Task<AppJoin> SignedInAsync(params DratedexStandIn[] devices)
    {
        // The phone's application, as the host creates it first: the app's mDNS browsing asks it for the Wi-Fi service.
        if (Microsoft.Maui.MauiApplication.Current is null) _ = new OneApp.Droid.MainApplication(IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
        Environment.SetEnvironmentVariable("ONEAPP_CLOUD_PRODUCTS", string.Join(";", devices.Select(d => $"{d.Info.TypeNumber},{d.Info.Serial},{d.Info.IpAddress}:8080")));
        var app = new AppJoin();
        Environment.SetEnvironmentVariable("ONEAPP_CLOUD_PRODUCTS", null);
        UiContext.Initialize((SynchronizationContext)DispatcherProvider.Current);
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().InitializeCachesFromCloud();
        await app.Get<IProductDiscoveryManager>().StartDiscoveryInBackgroundIfNeededAsync();
        var products = app.Get<IProductManager>();
        for (var i = 0; i < 360 && products.AllProducts.Count(p => p.IsReachable) < devices.Length; i++) await Task.Delay(250);
        products.SetSelectedProduct(products.AllProducts.Single(p => p.ProductInfo.Serial == devices[0].Info.Serial));
        return app;
    }

    public void Dispose()
    {
        _process.Kill(entireProcessTree: true);
        _process.Dispose();
    }
}
