using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Tracks;
using OneApp.Dratedex.Api.Content.Models.Stations;
using OneApp.Dratedex.Api.Zone.Resources.Playqueue;
using OneApp.Dratedex.Managers.Playback;
using OneApp.Dratedex.Models;
using OneApp.Dratedex.Models.Playback;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Tests.Jobs;
using OneApp.Dratedex.Factories;
using OneApp.Dratedex.Providers;
using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Source;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Logging;
using OneApp.Services;
using System.Reactive.Concurrency;
using Xunit;

namespace OneApp.Tests.Dratedex;

/// <summary>
/// On a Dratedex product (its stand-in on 127.0.0.11): a track the app plays at once goes into the
/// product's queue and becomes what it plays (its play pointer); the track after it is then skipped to. A radio
/// station picked in the app plays on the selected product: its name and the product's playing are what the player shows.
/// </summary>
[Collection(AppJoin.Globals)]
public class DratedexNowPlayingJobTests
{
    [Fact]
    public async Task APlayedTrackIsWhatTheProductPlaysAndNextSkipsOn()
    {
        using var app = new AppJoin();
        using var device = new DratedexStandIn("127.0.0.11", "21000011");
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        await app.Get<IAccountManager>().PrepareInitialDataAsync();
        await app.Get<IProductDiscoveryManager>().StartOrRestartDiscoveryAsync();
        var product = Assert.IsType<DratedexProduct>(app.Get<IProductFactory>().CreateProduct(device.Info));
        var queue = product.BnrProtocolApi.ZoneApi.PlayQueueGroup;

        Assert.True((await queue.GetPlayQueueResource().BuildAddWithInstantPlayRequest(new DeezerTrack { Name = "First song" }).ExecuteAsync()).IsSuccessful);
        Assert.True((await queue.GetPlayQueueResource().BuildAddRequest(new DeezerTrack { Name = "Second song" }).ExecuteAsync()).IsSuccessful);
        var items = (await queue.GetPlayQueueResource().BuildGetRequest(0, 10).ExecuteAsync()).Body().PlayQueueItems;
        Assert.Equal(["First song", "Second song"], items.Select(i => ((PlayQueueItemTrack)i).Track.Name));
        Assert.Equal(items[0].Id, (await queue.GetPlayPointerResource().BuildGetRequest().ExecuteAsync()).Body().PlayQueueItemId);

        product.Playback.PlayNext();
        await Task.Delay(1000);
        Assert.Equal(items[1].Id, (await queue.GetPlayPointerResource().BuildGetRequest().ExecuteAsync()).Body().PlayQueueItemId);
    }

    [Fact]
    public async Task APickedStationsNameAndPlayingShowInThePlayer()
    {
        using var device = new DratedexStandIn("127.0.0.11", "21000011");
        using var app = await DratedexStandIn.SignedInAsync(device);
        var station = (await app.Get<INetRadioClient>().SearchAsync(BrowseType.Genre, "g-jazz")).Results[0];
        var playback = app.Get<IProductManager>().SelectedProduct.NewPlayback;

        await app.Get<INewMusicManager>().ContentExecutor.PlayRadioNowAsync(new AppRadio(station));
        for (var i = 0; i < 40 && playback.PlaybackStateBehavior.Value != PlaybackState.Playing; i++) await Task.Delay(250);

        Assert.Equal(station.Title, playback.PlaybackMetadataBehavior.Value?.TrackName);
        Assert.Equal(PlaybackState.Playing, playback.PlaybackStateBehavior.Value);
    }

    // The queue cleared on the product (a new revision with no items) is published as an empty queue.
    [Fact]
    public async Task AQueueClearedOnTheProductIsPublishedEmpty()
    {
        var http = new FakeProductHttp(new()
        {
            ["/RalvinexZone/Zone/PlayQueue/"] = "{\"playQueue\":{\"id\":\"pq-1\",\"offset\":0,\"count\":0,\"startOffset\":0,\"total\":0,\"revision\":5,\"playQueueItem\":[]}}"
        });
        var sync = new PlayQueueSyncManager(new BnrProtocolApi(new ProductInfo { IpAddress = "127.0.0.1" }, http).ZoneApi, new ProductInfo());
        PlaybackQueue? published = null;
        sync.PlaybackQueueSyncUpdated += (_, e) => published = e.PlaybackQueue;

        Assert.True(await sync.SyncAsync(4, "pq-1"));

        Assert.NotNull(published);
        Assert.Empty(published.FlattenPlaybackNodes);
    }

    // A queue page the product does not give makes the sync fail, so it is tried again.
    [Fact]
    public async Task AQueuePageTheProductDoesNotGiveFailsTheSync()
    {
        var sync = new PlayQueueSyncManager(new BnrProtocolApi(new ProductInfo { IpAddress = "127.0.0.1" }, new FakeProductHttp(new())).ZoneApi, new ProductInfo());

        Assert.False(await sync.SyncAsync(4, "pq-1"));
    }

    // A product with no source (an unavailable one has none) gives the player default capabilities.
    [Fact]
    public void AProductWithNoSourceGivesThePlayerDefaultCapabilities() =>
        Assert.IsType<DefaultCapabilities>(DratedexCapabilityProvider.CreateSourceCapabilities(null, DratedexProductTypeFactory.All.JalnoRoMoment));

    // A queue page from the product that allows local rendering keeps that option.
    [Fact]
    public async Task AQueuePageKeepsItsLocalRenderingOption()
    {
        var http = new FakeProductHttp(new()
        {
            ["/RalvinexZone/Zone/PlayQueue/"] = "{\"playQueue\":{\"id\":\"pq-1\",\"total\":0,\"playQueueItem\":[],\"playQueueOptions\":{\"allowLocalRendering\":true}}}"
        });
        var queue = new BnrProtocolApi(new ProductInfo { IpAddress = "127.0.0.1" }, http).ZoneApi.PlayQueueGroup.GetPlayQueueResource();

        Assert.True((await queue.BuildGetRequest(0, 10).ExecuteAsync()).Body().PlayQueueOptions.AllowLocalRendering);
    }

    // A mood wheel entry in a queue page from the product is read as that mood wheel item.
    [Fact]
    public async Task AMoodWheelEntryInAQueuePageIsRead()
    {
        var http = new FakeProductHttp(new()
        {
            ["/RalvinexZone/Zone/PlayQueue/"] = "{\"playQueue\":{\"id\":\"pq-1\",\"total\":1,\"playQueueItem\":[{\"id\":\"i1\",\"moodWheelItem\":{\"ring\":\"inner\"}}]}}"
        });
        var queue = new BnrProtocolApi(new ProductInfo { IpAddress = "127.0.0.1" }, http).ZoneApi.PlayQueueGroup.GetPlayQueueResource();

        var item = Assert.IsType<PlayQueueMoodWheelItem>(Assert.Single((await queue.BuildGetRequest(0, 10).ExecuteAsync()).Body().PlayQueueItems));
        Assert.Equal("inner", item.MoodWheelItem.Ring);
    }

    // A product switching from no source to music has its queue synced.
    [Fact]
    public async Task ASwitchToMusicSyncsTheQueue()
    {
        var http = new FakeProductHttp(new());
        var productInfo = new ProductInfo { IpAddress = "127.0.0.1" };
        var notify = new FakeNotifyClient();
        var queueInfo = new PlayQueueInfoHandler(productInfo, new PlayQueueSyncManager(new BnrProtocolApi(productInfo, http).ZoneApi, productInfo), notify, new TinyMessengerHub(), Scheduler.Immediate);
        _ = new BnrActiveSourceHandler(null, productInfo, notify, queueInfo, null);

        notify.OnSourceChanged(new SourceChangedNotification(new RawNotification { DataString = "{\"primaryExperience\":{\"source\":{\"id\":\"music:1\",\"sourceType\":{\"type\":\"MUSIC\"}}}}" },
            new NotificationParser(LoggerFactory.CreateLogger("test"), productInfo)));
        for (var i = 0; i < 20 && http.Requests.Count == 0; i++) await Task.Delay(100);

        Assert.Contains(http.Requests, r => r.Path == "/RalvinexZone/Zone/PlayQueue/");
    }

    // A station from a favourite list is put into the queue as that favourite.
    [Fact]
    public async Task AFavouriteListStationCanBePutInTheQueue()
    {
        var http = new FakeProductHttp(new());
        var queue = new BnrProtocolApi(new ProductInfo { IpAddress = "127.0.0.1" }, http).ZoneApi.PlayQueueGroup.GetPlayQueueResource();

        await queue.BuildAddRequest(new FavoriteListStation { Name = "Jazz FM" }).ExecuteAsync();

        Assert.NotEmpty(http.Requests);
        Assert.All(http.Requests, request => Assert.Contains("\"Jazz FM\"", request.Body));
    }

    // Without a product type, a source with its product still gets that product's capabilities
    // rather than the defaults.
    [Fact]
    public void ASourceWithItsProductButNoProductTypeGetsThatProductsCapabilities() =>
        Assert.IsType<StandardCapabilities>(DratedexCapabilityProvider.CreateSourceCapabilities(
            new Source(new ProductInfo(), "s1", "Radio", "Kitchen", "jid", SourceType.NetRadio), null));

    // A track whose artist was read from the product keeps that artist when it is put into the queue.
    [Fact]
    public async Task ATrackPutInTheQueueKeepsItsArtist()
    {
        var http = new FakeProductHttp(new());
        var queue = new BnrProtocolApi(new ProductInfo { IpAddress = "127.0.0.1" }, http).ZoneApi.PlayQueueGroup.GetPlayQueueResource();

        await queue.BuildAddRequest(new DeezerTrack { Name = "First song", Artists = [new Artist { Id = "a1", Name = "Nina" }] }).ExecuteAsync();

        Assert.All(http.Requests, request => Assert.Contains("\"Nina\"", request.Body));
        Assert.NotEmpty(http.Requests);
    }
}
