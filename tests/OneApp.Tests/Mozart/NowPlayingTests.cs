using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Media;
using OneApp.Logging;
using OneApp.Mozart;
using OneApp.Mozart.Models.Playback;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>The user plays two tracks on the Mozart product, sees what plays, skips, sets shuffle and repeat, and clears the queue.</summary>
[Collection(Jobs.AppJoin.Globals)]
public class NowPlayingTests
{
    [Fact]
    public async Task QueuedTracksPlayAndSkipAndTheQueueSettingsReadBack()
    {
        using var job = new MozartJob();
        var product = await job.ConnectAsync();

        Assert.True(await product.PlayQueue.InsertToQueueAsync("tidal:track:2", null, MusicProviderTypesEnum.Tidal, null));
        Assert.True(await product.PlayQueue.InsertAndPlayAsync("tidal:track:1", null, MusicProviderTypesEnum.Tidal));
        var playing = await product.Playback.GetPlaybackStateAsync();
        Assert.Equal(("tidal:track:1", 2), (playing.Uri, playing.TrackCount));

        product.Playback.PlayNext();
        await Task.Delay(1000);
        Assert.Equal("tidal:track:2", (await product.Playback.GetPlaybackStateAsync()).Uri);

        await product.PlayQueue.SetPlayQueueSettingsAsync(shuffle: true, repeat: true);
        Assert.Equal((true, true), await product.PlayQueue.GetPlayQueueSettingsAsync());
        await product.PlayQueue.ClearQueueAsync();
        Assert.Equal(string.Empty, (await product.Playback.GetPlaybackStateAsync()).Uri);
    }

    [Fact]
    public void ARadioTrackWithAnEmptyArtworkEntryStillGetsItsMetadata()
    {
        var content = new MozartPlaybackContentMetadata { Title = "News", Source = "netRadio", Art = [null] };

        Assert.Equal("News", new MozartPlaybackMetadata(content, ContentSource.NetRadio, LoggerFactory.CreateLogger("test")).Name);
    }
}
