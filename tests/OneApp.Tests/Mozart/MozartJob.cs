using System.Diagnostics;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using Microsoft.Maui.Dispatching;
using OneApp.Tests.Jobs;
using OneApp.Utilities.Threading;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>
/// A Mozart product from the start: its stand-in (stubs/MozartProduct) on a free one of 127.0.0.6-9 with a serial of its own, on
/// the test account through the cloud stand-in's product setting; the app signed in, its products read from the
/// cloud and the product found over mDNS, as the app's start does.
/// </summary>
public sealed class MozartJob : IDisposable
{
    /// <summary>The first of 127.0.0.9 down to .6 whose port 80 is free (another run may hold one).</summary>
    public string Address { get; } = Enumerable.Range(6, 4).Reverse().Select(x => $"127.0.0.{x}").First(IsFree);

    private readonly Process _product;
    private readonly Process? _partner;

    /// <param name="type">The product's type number (1800 a Jalnoro Balance; the cloud stand-in's list has the others).</param>
    /// <param name="powerLink">Its Power Link outputs with a speaker plugged in, e.g. "pl1l,pl1r".</param>
    /// <param name="partner">A second product of its type on the account (on the next free address): the two see each other as speaker-link peers.</param>
    public MozartJob(string version = "2.0.0", bool onAccount = true, string type = "1800", string powerLink = "", bool partner = false)
    {
        Serial = "T" + Guid.NewGuid().ToString("N")[..7].ToUpperInvariant();
        PartnerSerial = "T" + Guid.NewGuid().ToString("N")[..7].ToUpperInvariant();
        var partnerAddress = partner ? Enumerable.Range(6, 4).Reverse().Select(x => $"127.0.0.{x}").First(a => a != Address && IsFree(a)) : null;
        // The phone's application, as the host creates it first: the app's mDNS browsing asks it for the Wi-Fi service.
        if (Microsoft.Maui.MauiApplication.Current is null)
        {
            _ = new OneApp.Droid.MainApplication(IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
        }

        var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var root = bin;
        while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "MozartProduct")))
        {
            root = root.Parent!;
        }

        var dll = Path.Combine(root.FullName, "stubs", "MozartProduct", "bin", bin.Parent!.Name, bin.Name, "MozartProduct.dll");
        _product = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { dll, "--type", type, "--serial", Serial, "--address", Address, "--version", version, "--powerlink", powerLink, "--peers", partnerAddress ?? "" }, RedirectStandardOutput = true })!;
        if (partnerAddress != null)
        {
            _partner = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { dll, "--type", type, "--serial", PartnerSerial, "--address", partnerAddress, "--version", version, "--peers", Address }, RedirectStandardOutput = true })!;
        }
        try
        {
            foreach (var started in new[] { _product, _partner }.OfType<Process>())
            {
                string? line;
                while ((line = started.StandardOutput.ReadLine()) != null && !line.Contains("advertised"))
                {
                }

                Assert.NotNull(line);
                _ = started.StandardOutput.ReadToEndAsync();
            }
            Environment.SetEnvironmentVariable("ONEAPP_CLOUD_PRODUCTS", onAccount ? $"{type},{Serial},{Address},{version}" + (partnerAddress != null ? $";{type},{PartnerSerial},{partnerAddress},{version}" : "") : null);
            App = new AppJoin();
            // The app's main-thread context, as App's constructor sets it: discovery raises its finds there.
            UiContext.Initialize((SynchronizationContext)DispatcherProvider.Current);
        }
        catch
        {
            _product.Kill(entireProcessTree: true);
            _partner?.Kill(entireProcessTree: true);
            throw;
        }
        finally
        {
            Environment.SetEnvironmentVariable("ONEAPP_CLOUD_PRODUCTS", null);
        }
    }

    public AppJoin App { get; }

    public string Serial { get; }

    /// <summary>The partner product's serial (with partner: true).</summary>
    public string PartnerSerial { get; }

    /// <summary>Signs in, reads the account's products and waits until the app has found this one and connected it.</summary>
    public async Task<IProduct> ConnectAsync()
    {
        await SignInAsync();
        return await ConnectedAsync();
    }

    /// <summary>Signs in, reads the account's products from the cloud and starts looking for products.</summary>
    public async Task SignInAsync()
    {
        Assert.Null((await App.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await App.Get<IAccountManager>().InitializeCachesFromCloud();
        await App.Get<IProductDiscoveryManager>().StartDiscoveryInBackgroundIfNeededAsync();
    }

    /// <summary>This product (or the one with the serial given) once it is on the account and the app has connected it.</summary>
    public async Task<IProduct> ConnectedAsync(string? serial = null)
    {
        var products = App.Get<IProductManager>();
        for (var waited = Stopwatch.StartNew(); waited.Elapsed < TimeSpan.FromSeconds(45); await Task.Delay(250))
        {
            if (products.AllProducts.FirstOrDefault(p => p.ProductInfo.Serial == (serial ?? Serial)) is { IsConnected: true } product)
            {
                return product;
            }
        }

        var bonjour = App.Get<OneApp.Core.Interfaces.Networking.Bonjour.IBonjourDiscovery>();
        throw new TimeoutException($"the app did not connect {Serial}; it has {string.Join(", ", products.AllProducts.Select(p => p.ProductInfo.JabberId + " " + p.IsConnected + " " + p.ConnectionManager.GetType().Name))}; found {string.Join(", ", bonjour.AllReachableProducts.Select(p => p.Serial + " " + p.IpAddress))}");
    }

    private static bool IsFree(string address)
    {
        try
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Parse(address), 80);
            listener.Start();
            listener.Stop();
            return true;
        }
        catch (System.Net.Sockets.SocketException)
        {
            return false;
        }
    }

    public void Dispose()
    {
        // The app's mDNS browsing runs until it is stopped (as when the app goes to the background); a browse left
        // running would hold the phone's one browse at a time from the next test's app.
        App.Get<OneApp.Core.Interfaces.Networking.Bonjour.IBonjourDiscovery>().Stop();
        App.Dispose();
        foreach (var started in new[] { _product, _partner }.OfType<Process>())
        {
            started.Kill(entireProcessTree: true);
            started.WaitForExit();
            started.Dispose();
        }
    }
}
