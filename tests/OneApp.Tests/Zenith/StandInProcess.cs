using System.Diagnostics;
using Xunit;

namespace OneApp.Tests.Zenith;

/// <summary>A product stand-in (stubs/NAME) run as its own process until disposed; it is up once it prints its address.</summary>
public sealed class StandInProcess : IDisposable
{
    private readonly Process _process;

    public StandInProcess(string name, params string[] args)
    {
        var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var root = bin;
        while (!Directory.Exists(Path.Combine(root.FullName, "stubs", name)))
        {
            root = root.Parent!;
        }

        var start = new ProcessStartInfo("dotnet") { ArgumentList = { Path.Combine(root.FullName, "stubs", name, "bin", bin.Parent!.Name, bin.Name, name + ".dll") }, RedirectStandardOutput = true };
        args.ToList().ForEach(start.ArgumentList.Add);
        _process = Process.Start(start)!;
        string? line;
        while ((line = _process.StandardOutput.ReadLine()) != null && !line.Contains(" on http://"))
        {
        }

        if (line == null)
        {
            Dispose();
        }
        Assert.NotNull(line);
        // The calls it logs from here on.
        Task.Run(() =>
        {
            while (_process.StandardOutput.ReadLine() is { } call)
            {
                lock (Calls) Calls.Add(call);
            }
        });
    }

    public List<string> Calls { get; } = [];

    public void Dispose()
    {
        _process.Kill(entireProcessTree: true);
        _process.WaitForExit();
        _process.Dispose();
    }
}
