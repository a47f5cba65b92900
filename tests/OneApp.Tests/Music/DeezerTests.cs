using System.Reactive.Linq;
using System.Reflection;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Playback;
using OneApp.PageModels.Media.Deezer;
using OneApp.Services;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Music;

/// <summary>Deezer sign-in through the cloud, the user's tier, a search and a playlist's tracks, the search page's searches, with the Deezer stand-in.</summary>
[Collection(AppJoin.Globals)]
public class DeezerTests
{
    [Fact]
    public async Task TheCloudsTokenReadsAFreeUserSearchesAndOpensAPlaylist()
    {
        using var deezer = Stub.Start("DeezerApi", "Deezer stand-in on");
        Environment.SetEnvironmentVariable("ONEAPP_DEEZER_API_URL", deezer.Url);
        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var repository = app.Get<IRepository>();
        Assert.Null(await repository.AuthenticateWithDeezerAsync("deezer.user@oneapp.test", "wrong"));

        var token = await repository.AuthenticateWithDeezerAsync("deezer.user@oneapp.test", "Passw0rd!");
        // As the sign-in page does: a one-off API on the fresh token.
        var api = new OneApp.Sources.Deezer.Api.DeezerApi(app.Get<IHttpRequestExecutor>(), new DeezerIdentity(token), app.Get<ITinyMessengerHub>());

        Assert.Equal(OneApp.Sources.Deezer.Entities.UserStatus.Freemium, (await api.User.GetInfoAsync())!.Status);
        var found = await api.Search.GetBatchSearchResultsAsync("rain");
        var playlist = Assert.Single(found.Playlists.Data!);
        var tracks = await api.Media.GetPagedListOfTracksAsync(playlist.Tracklist);
        Assert.Equal(["Neon Rain", "Paper Boats", "Golden Hour"], tracks!.Select(t => t.Title));

        // The search page's searches, one after another: the top hits are the last search's own.
        var search = new OneApp.Managers.Social.DeezerSearchManager(api, app.Get<OneApp.Core.Interfaces.Storage.IStorageService>());
        foreach (var query in new[] { "mira", "golden hour" })
        {
            var done = new TaskCompletionSource();
            search.SearchCompleted += (_, q) => { if (q == query) done.TrySetResult(); };
            search.SearchQuery = query;
            await done.Task.WaitAsync(TimeSpan.FromSeconds(10));
        }
        Assert.Equal(["9002"], search.TopHits.Select(h => h.Id));
    }

    [Fact]
    public void APlaylistWithoutACreatorObjectIsMappedAsNotTheUsers()
    {
        var playlist = new OneApp.Sources.Deezer.Models.AppDeezerPlaylist(
            new OneApp.Sources.Deezer.Entities.DeezerPlaylist { Id = 908622995, Title = "Rainy Day" }, "1");

        Assert.Equal("908622995", playlist.Id);
        Assert.False(playlist.IsCreatedByCurrentUser);
    }
    /// <summary>The app's services and managers with a selected product whose now playing stream counts who listens to it.</summary>
    public class Shown : DispatchProxy
    {
        public static int Listening { get; set; }

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => targetMethod!.Name switch
        {
            "get_ProductManager" => DispatchProxy.Create<IProductManager, Shown>(),
            "get_SelectedProduct" => DispatchProxy.Create<IProduct, Shown>(),
            "get_IsPortableProduct" => false,
            "get_Playback" => DispatchProxy.Create<IProductPlaybackManager, Shown>(),
            "get_PlaybackNowPlaying" => new LazyResultBlock<PlaybackNowPlaying>((PlaybackNowPlaying)null!),
            "get_PlaybackNowPlayingObservable" => Observable.Create<PlaybackNowPlayingChangedEvent>(_ =>
            {
                Listening++;
                return () => Listening--;
            }),
            "get_Storage" => DispatchProxy.Create<IStorageService, Shown>(),
            _ => null,
        };
    }

    [Fact]
    public async Task TheSearchPageFollowsWhatPlaysAgainWhenItIsShownAgain()
    {
        Shown.Listening = 0;
        var page = new DeezerSearchPageModel(null!, null!, DispatchProxy.Create<IAppManagers, Shown>(), DispatchProxy.Create<IAppServices, Shown>(),
            new TinyMessengerHub(), DispatchProxy.Create<INewMusicManager, Shown>(), null!);

        await page.LoadAsync();
        // An album opened from the results, then back to the search page.
        await page.UnloadAsync();
        await page.LoadAsync();

        Assert.Equal(1, Shown.Listening);
    }
}
