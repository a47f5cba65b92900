using OneApp.Core.Models.Product.Source;
using OneApp.Core.Models.Product.Sound;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>The user looks at the Mozart product's sources, picks line-in and sets its sensitivity, and forgets a paired Bluetooth
/// device; on the sources pages (the Sound link's Sources) the remote's MUSIC list is reordered, a source hidden and one started at start-up,
/// and a source's behaviour (its content trigger) changed and reset.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class SourcesTests
{
    [Fact]
    public async Task LineInAndBluetoothPairingsAreKeptByTheProduct()
    {
        using var job = new MozartJob();
        var product = await job.ConnectAsync();

        Assert.Contains(await product.Sources.GetAllRemoteSourcesAsync(), s => s.Id == "lineIn");
        Assert.True(await product.Sources.SetSourceAsync("lineIn"));
        Assert.Equal("lineIn", (await product.Sources.GetActiveSourceAsync()).Id);
        await product.Volume.SetLineInSettingsAsync(new LineInSettings { LineinSensitivity = LineInSensitivity.High, DelayMs = 40 });
        var lineIn = await product.Volume.GetLineInSettingsAsync();
        Assert.Equal((LineInSensitivity.High, 40), (lineIn.LineinSensitivity, lineIn.DelayMs));

        var paired = Assert.Single(await product.BluetoothPairing.GetBluetoothPairingsAsync());
        Assert.True(await product.BluetoothPairing.DeleteBluetoothPairingAsync(paired.Address));
        Assert.Empty(await product.BluetoothPairing.GetBluetoothPairingsAsync());
        Assert.True(await product.BluetoothPairing.StartPairingAsync());

        // As the reorder page (a move before the next item, hiding with Empty) and the start-up source page save them.
        var items = await product.RemoteSetup.GetConfigureRemoteItemsAsync();
        var music = Assert.Single(items, i => i.Title == "MUSIC");
        string Id(string title) => items.Single(i => i.Title == title && i.ParentId == music.Id).Id;
        Assert.True(await product.RemoteSetup.MoveRemoteItemAsync(Id("Radio"), music.Id, Id("Spotify Connect")));
        await product.Sources.SetRemoteListAsync(Id("Bluetooth"), RemoteListSelection.Empty);
        Assert.True(await product.RemoteSetup.UpdateRemoteItemActionAsync(music.Id, "netRadio"));
        items = await product.RemoteSetup.GetConfigureRemoteItemsAsync();
        Assert.Equal(["Radio", "Spotify Connect"], items.Where(i => i.Subtitle == "MUSIC").Take(2).Select(i => i.Title));
        Assert.False(items.Single(i => i.Title == "Bluetooth").Enabled);
        Assert.Equal("netRadio", items.Single(i => i.Title == "MUSIC").ActionList.Single().ContentId);

        // Source behaviour: line-in renamed with a gain and no sound mode (as the source edit page sends it), then reset.
        Assert.True(await product.ContentTrigger.ModifyContentTriggerAsync("lineIn", "Turntable", null, null, null, 6, null));
        var trigger = (await product.ContentTrigger.GetContentTriggersAsync()).Single(t => t.Id == "lineIn");
        Assert.Equal(("Turntable", (double?)6), (trigger.Title, trigger.SourceGain));
        Assert.Null(trigger.ListeningMode);
        Assert.True(await product.ContentTrigger.ResetContentTriggerAsync("lineIn"));
        trigger = (await product.ContentTrigger.GetContentTriggersAsync()).Single(t => t.Id == "lineIn");
        Assert.Equal(("Line-In", (double?)null), (trigger.Title, trigger.SourceGain));
    }

    [Fact]
    public async Task ANewLineInSensitivityKeepsLowLatencyOn()
    {
        using var job = new MozartJob(version: "3.4.0");
        var product = await job.ConnectAsync();
        await product.Volume.SetLineInSettingsAsync(new LineInSettings { DelayBypass = true, LineinSensitivity = LineInSensitivity.Medium });

        // The Sound page for the product with its low-latency switch loaded on (its own load shows the loading overlay,
        // whose fade the host does not run), and the sensitivity picked from its list.
        var page = job.App.Get<OneApp.PageModels.Products.Settings.ProductSoundSettingsPageModel>();
        const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        page.GetType().GetField("_product", Private)!.SetValue(page, product);
        page.LowLatencyLineInSwitchCell.SetValueWithoutInvokingChanges(true);
        await (Task)page.GetType().GetMethod("SetLineInSensitivity", Private)!.Invoke(page, [LineInSensitivity.High])!;

        var lineIn = await product.Volume.GetLineInSettingsAsync();
        Assert.Equal((LineInSensitivity.High, true), (lineIn.LineinSensitivity, lineIn.DelayBypass));
    }
}
