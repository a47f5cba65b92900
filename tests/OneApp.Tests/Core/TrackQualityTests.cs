using OneApp.Core.Models.Playback;
using OneApp.Sources.Tidal.Entities;
using Xunit;

namespace OneApp.Tests.Core;

public class TrackQualityTests
{
    [Theory]
    [InlineData(new[] { "LOSSLESS" }, AudioQualitiesEnum.High)]
    [InlineData(new[] { "LOSSLESS", "DOLBY_ATMOS" }, AudioQualitiesEnum.DolbyAtmos)]
    [InlineData(new[] { "DOLBY_ATMOS", "HIRES_LOSSLESS", "LOSSLESS" }, AudioQualitiesEnum.Max)]
    [InlineData(new[] { "hiResLossless" }, AudioQualitiesEnum.Max)]
    [InlineData(new[] { "SONY_360RA" }, AudioQualitiesEnum.Unknown)]
    public void The_best_tag_wins(string[] tags, AudioQualitiesEnum expected)
    {
        Assert.Equal(expected, TrackQuality.GetBestTidalAudioQualityFromMetaData(new TidalMediaMetadata { Tags = tags.ToList() }));
    }

    [Fact]
    public void No_metadata_is_unknown()
    {
        Assert.Equal(AudioQualitiesEnum.Unknown, TrackQuality.GetBestTidalAudioQualityFromMetaData(null));
        Assert.Equal(AudioQualitiesEnum.Unknown, TrackQuality.GetBestAudioQualityFromTags(null));
    }
}
