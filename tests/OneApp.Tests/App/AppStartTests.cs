using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

namespace OneApp.Tests.App;

public class AppStartTests
{
    /// <summary>
    /// The start as the Android host runs it (example/OneApp.Host: MainApplication builds
    /// MauiProgram.CreateMauiApp(), the launcher starts MainActivity, which creates the window and
    /// gives it the activity's handler), with the cloud at its stand-in: the app's AndroidWindow
    /// finds the activity's toolbar to lay its overlay over, and nobody is signed in on a new phone,
    /// so the window's first page is the welcome page.
    /// </summary>
    [Fact]
    public void NotSignedInTheFirstPageIsTheWelcomePage()
    {
        var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var root = bin;
        while (!Directory.Exists(Path.Combine(root.FullName, "example", "OneApp.Host")))
        {
            root = root.Parent!;
        }

        using var cloud = Start(Path.Combine(root.FullName, "stubs", "OneAppCloud", "bin", bin.Parent!.Name, bin.Name, "OneAppCloud.dll"), ["--urls", "http://127.0.0.1:0"]);
        string? line;
        while ((line = cloud.StandardOutput.ReadLine()) != null && !line.Contains("http://127.0.0.1:"))
        {
        }

        // A new phone: its home and app-data folders are empty.
        var phone = Directory.CreateTempSubdirectory("oneapp-host").FullName;
        using var host = Start(Path.Combine(root.FullName, "example", "OneApp.Host", "bin", bin.Parent!.Name, bin.Name, "OneApp.Host.dll"), [],
            ("ONEAPP_CLOUD_BASE_URL", Regex.Match(line ?? "", @"http://127\.0\.0\.1:\d+").Value), ("ONEAPP_HOST_DATA", phone), ("HOME", phone));
        var pages = host.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        host.WaitForExit();
        cloud.Kill(entireProcessTree: true);

        Assert.Equal(0, host.ExitCode);
        Assert.Contains(pages, line => line.EndsWith("Google.Android.Material.AppBar.MaterialToolbar"));
        Assert.StartsWith("OneApp.Pages.Auth.WelcomePage:", pages.First(line => line.StartsWith("OneApp.Pages.")));
    }

    private static Process Start(string dll, string[] arguments, params (string Name, string Value)[] environment)
    {
        var start = new ProcessStartInfo("dotnet") { ArgumentList = { dll }, RedirectStandardOutput = true };
        arguments.ToList().ForEach(start.ArgumentList.Add);
        environment.ToList().ForEach(variable => start.Environment[variable.Name] = variable.Value);
        return Process.Start(start)!;
    }
}
