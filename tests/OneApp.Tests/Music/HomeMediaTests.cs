using OneApp.Core.Models.Http;
using OneApp.Sources.Dlna.Api;
using OneApp.Sources.Dlna.Managers;
using OneApp.Sources.Dlna.Models;
using OneApp.Tests.Jobs;
using OneApp.Tests.Sources;
using Xunit;

namespace OneApp.Tests.Music;

/// <summary>Job 33: a home media server on the network is found over SSDP and browsed two levels down, with the DLNA server stand-in.</summary>
[Collection(AppJoin.Globals)]
public class HomeMediaTests
{
    [Fact]
    public async Task TheServerIsFoundAndItsFoldersBrowsedTwoLevelsDown()
    {
        var media = Directory.CreateTempSubdirectory("oneapp-media-");
        Directory.CreateDirectory(Path.Combine(media.FullName, "Albums", "North Window"));
        await File.WriteAllBytesAsync(Path.Combine(media.FullName, "Albums", "North Window", "01 Frost Field.wav"), new byte[64]);
        await File.WriteAllBytesAsync(Path.Combine(media.FullName, "Welcome.mp3"), new byte[64]);
        using var server = Stub.Start("DlnaServer", "DLNA media server stand-in on", "--media", media.FullName, "--name", "Test Media " + Environment.ProcessId);

        var discovery = new DlnaDiscovery();
        var found = new List<DiscoveredDlnaServerInfo>();
        discovery.NewDeviceAvailable += (_, info) => { lock (found) found.Add(info); };
        await discovery.SearchForMediaServersAsync(TimeSpan.FromSeconds(2));
        DiscoveredDlnaServerInfo info;
        lock (found) info = Assert.Single(found, f => f.FriendlyName == "Test Media " + Environment.ProcessId);

        var api = new DlnaApi(new HttpRequestExecutor(new HandlerClientFactory(new HttpClientHandler())));
        var top = await api.Browse.BrowseItemsAsync(info.BaseControlUrl, MediaObject.RootContentId);
        Assert.Equal(["Albums", "Welcome"], top.Select(o => o.Title));
        var albums = await api.Browse.BrowseItemsAsync(info.BaseControlUrl, top.OfType<MediaContainer>().Single().ContentId);
        var album = await api.Browse.BrowseItemsAsync(info.BaseControlUrl, Assert.IsType<MediaContainer>(Assert.Single(albums)).ContentId);
        Assert.Equal("01 Frost Field", Assert.IsType<MediaItem>(Assert.Single(album)).Title);
    }
}
