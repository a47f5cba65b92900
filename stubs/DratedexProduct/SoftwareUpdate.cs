// Stand-in for a Dratedex "BNR" product: its software update. A check finds the version the product
// was started with (--update-to), a download runs with progress, the install reboots the product
// into the new version; each step raises SOFTWARE_UPDATE_STATE.
using System.Text.Json.Nodes;

namespace DratedexProduct;

public static class SoftwareUpdate
{
    public static int StepMs { get; set; } = 400;

    /// <summary>The state the app asks for; false when the product can't go there from its state.</summary>
    public static bool Request(Product p, string wanted)
    {
        lock (p.Gate)
        {
            var allowed = (p.UpdateState, wanted) switch
            {
                ("idle" or "failed" or "updateAvailable", "checkingForUpdates") => true,
                ("failed", "idle") => true,
                ("updateAvailable", "downloading") => true,
                ("downloaded", "installing") => true,
                _ => false
            };
            if (!allowed) return false;
            Set(p, wanted);
        }
        _ = Task.Run(() => Run(p, wanted));
        return true;
    }

    static void Set(Product p, string state, int? progress = null)
    {
        p.UpdateState = state;
        var data = new JsonObject { ["state"] = state };
        if (progress != null) data["progress"] = progress;
        p.Raise("SOFTWARE_UPDATE_STATE", data);
    }

    static async Task Run(Product p, string started)
    {
        await Task.Delay(StepMs);
        switch (started)
        {
            case "checkingForUpdates":
                lock (p.Gate) Set(p, p.AvailableVersion != p.SoftwareVersion ? "updateAvailable" : "idle");
                break;
            case "downloading":
                for (int progress = 20; progress <= 100; progress += 20)
                {
                    lock (p.Gate) Set(p, "downloading", progress);
                    await Task.Delay(StepMs);
                }
                lock (p.Gate) Set(p, "downloaded");
                if (p.UpdateMode == "automatic")
                {
                    await Task.Delay(StepMs);
                    lock (p.Gate) if (p.UpdateState == "downloaded") Set(p, "installing");
                    await Install(p);
                }
                break;
            case "installing":
                await Install(p);
                break;
        }
    }

    static async Task Install(Product p)
    {
        for (int progress = 25; progress <= 100; progress += 25)
        {
            lock (p.Gate) Set(p, "installing", progress);
            await Task.Delay(StepMs);
        }
        lock (p.Gate) Set(p, "rebooting");
        await Task.Delay(StepMs);
        lock (p.Gate)
        {
            p.SoftwareVersion = p.AvailableVersion;
            Set(p, "idle");
        }
        Console.WriteLine($"now running software {p.SoftwareVersion}");
    }
}
