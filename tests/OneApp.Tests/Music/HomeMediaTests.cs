using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Common;
using OneApp.Core.Data.Radio;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Sources.Dlna.Api;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Dlna.Models.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models.Media;
using OneApp.Tests.Jobs;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.ViewModels.Media.HomeMedia;
using Xunit;

namespace OneApp.Tests.Music;

/// <summary>A home media server on the network is found over SSDP, added to the account and browsed two levels down, with the DLNA server stand-in.</summary>
[Collection(AppJoin.Globals)]
public class HomeMediaTests
{
    [Fact]
    public async Task TheServerIsFoundAddedToTheAccountAndItsFoldersBrowsedTwoLevelsDown()
    {
        var media = Directory.CreateTempSubdirectory("oneapp-media-");
        Directory.CreateDirectory(Path.Combine(media.FullName, "Albums", "North Window"));
        await File.WriteAllBytesAsync(Path.Combine(media.FullName, "Albums", "North Window", "01 Frost Field.wav"), new byte[64]);
        await File.WriteAllBytesAsync(Path.Combine(media.FullName, "Welcome.mp3"), new byte[64]);
        using var mediaServer = Stub.Start("DlnaServer", "DLNA media server stand-in on", "--media", media.FullName, "--name", "Test Media " + Environment.ProcessId);

        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);

        // Found over SSDP as the home media page's discovery does, then added to the account.
        var discovery = app.Get<IDlnaDiscoveryManager>();
        var name = "Test Media " + Environment.ProcessId;
        _ = discovery.StartDiscoveryAsync(TimeSpan.FromSeconds(5));
        for (int i = 0; i < 100 && !discovery.DiscoveredDlnaServers.Any(s => s.FriendlyName == name); i++)
        {
            await Task.Delay(100);
        }
        var found = Assert.Single(discovery.DiscoveredDlnaServers, s => s.FriendlyName == name);
        // The discovery waits to be stopped, as the page stops it when it goes.
        await discovery.StopDiscoveryAsync();
        var servers = app.Get<IDlnaServerManager>();
        Assert.True(await servers.AddDlnaServerAsync(found));
        var server = Assert.Single(await servers.GetAllServersAsync());

        var browse = app.Get<IDlnaApi>().Browse;
        var contentUri = server.ContentUri;
        var top = await browse.BrowseItemsAsync(contentUri, MediaObject.RootContentId);
        Assert.Equal(["Albums", "Welcome"], top.Select(o => o.Title));
        var albums = await browse.BrowseItemsAsync(contentUri, top.OfType<MediaContainer>().Single().ContentId);
        var album = await browse.BrowseItemsAsync(contentUri, Assert.IsType<MediaContainer>(Assert.Single(albums)).ContentId);
        Assert.Equal("01 Frost Field", Assert.IsType<MediaItem>(Assert.Single(album)).Title);
    }
    [Fact]
    public void TheMusicPageCategoryOfAServerFollowsItsItemsAndReachability()
    {
        using var app = new AppJoin();
        var server = new MediaListData<DlnaViewModel> { DisplayName = "Test Media", Items = [Item("Welcome")] };
        var servers = new Servers { DlnaServerMediaLists = [server] };
        var configurator = new MusicPageHomeMediaConfigurator(servers, app.Get<IAppServices>(), app.Get<IAppManagers>(), app.Get<INewMusicManager>(), app.Get<IMediaActionSheetManager>());
        var categories = new DispatchedObservableCollection<MediaCategoryViewModelBase>();
        Assert.True(configurator.Load());
        configurator.UpdateHomeMediaCategories(categories);
        var category = Assert.IsType<MediaCategoryHomeMediaCellViewModel>(Assert.Single(categories));

        // The server's content is read again: one more item, and the server has gone off the network.
        server.Update(new MediaListData<DlnaViewModel> { DisplayName = "Test Media", IsReachable = false, Items = [Item("Welcome"), Item("North Window")] }, x => x);

        Assert.Equal(["Welcome", "North Window"], category.Items.Select(x => x.TitleVM.Text));
        Assert.False(category.IsReachable);
        Assert.False(category.CategoryHeaderViewModel.SeeAllButtonVM.IsEnabled);
    }

    private static DlnaViewModel Item(string title) => new(new MediaItem { Title = title }, HomeContentCategory.DlnaTrack, null, null);

    private sealed class Servers : IDlnaServerManager
    {
        public IList<MediaListData<DlnaViewModel>> DlnaServerMediaLists { get; set; } = [];
        public List<IDlnaServer> KnownDlnaServers { get; } = [];
        public event EventHandler DlnaServersUpdated { add { } remove { } }
        public event EventHandler DlnaServerPinsUpdated { add { } remove { } }
        public void LoadServers(bool skipCache) { }
        public Task<IEnumerable<IDlnaServer>> GetAllServersAsync() => Task.FromResult(KnownDlnaServers.AsEnumerable());
        public Task<bool> AddDlnaServerAsync(DlnaServer server) => Task.FromResult(false);
        public Task<bool> RemoveDlnaServerAsync(IDlnaServer server) => Task.FromResult(false);
        public void ClearCaches() { }
        public Task InitializeCachesAsync() => Task.CompletedTask;
    }
}
