using OneApp.Core.Models.NetRadio;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Tests.Jobs;
using OneApp.Tests.Mozart;
using Xunit;

namespace OneApp.Tests.Music;

/// <summary>Playing goes to a product: stations picked from a radio genre reach the Mozart product (stand-in) through the app's content executor.</summary>
[Collection(AppJoin.Globals)]
public class PlayOnProductTests
{
    [Fact]
    public async Task StationsPickedOneAfterTheOtherPlayOnTheProductAndItsNowPlayingFollows()
    {
        using var job = new MozartJob();
        var product = await job.ConnectAsync();
        var stations = (await job.App.Get<INetRadioClient>().SearchAsync(BrowseType.Genre, "g-jazz")).Results;
        var executor = job.App.Get<INewMusicManager>().ContentExecutor;
        // What the mini player shows, as it subscribes once a product is selected.
        var nowPlaying = product.NewPlayback.PlaybackMetadataBehavior;

        foreach (var station in stations)
        {
            await executor.PlayRadioNowAsync(new AppRadio(station));
            for (int i = 0; i < 40 && nowPlaying.Value?.TrackName != station.Id; i++)
            {
                await Task.Delay(250);
            }
            Assert.Equal(station.Id, nowPlaying.Value?.TrackName);
        }
    }
}
