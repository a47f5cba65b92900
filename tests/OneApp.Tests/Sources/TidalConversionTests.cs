using System.Text.Json;
using OneApp.Core.Models.Content;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Models;
using Xunit;

namespace OneApp.Tests.Sources;

public class TidalConversionTests
{
    [Fact]
    public void AnArtistFromTheApiBecomesAnAppArtistWithImageAddressesPerSize()
    {
        var tidalArtist = JsonSerializer.Deserialize<TidalArtist>(
            "{\"id\":3346,\"name\":\"Miles Davis\",\"picture\":\"5f1c-6a2b\",\"artistRoles\":[{\"categoryId\":-1,\"category\":\"Artist\"}]}");

        var artist = new AppTidalArtist(tidalArtist);

        Assert.Equal(("3346", "Miles Davis", ContentSource.Tidal), (artist.Id, artist.Name, artist.ContentSource));
        Assert.Equal(["Artist"], artist.ArtistRoles);
        Assert.Equal("https://resources.tidal.com/images/5f1c/6a2b/160x107.jpg", artist.Image.SmallImageUrl);
        Assert.Equal("https://resources.tidal.com/images/5f1c/6a2b/1080x720.jpg", artist.Image.XtraLargeImageUrl);
    }

    [Fact]
    public void APlaylistKeepsItsCreationAndUpdateTimesInFullTicks()
    {
        var tidalPlaylist = JsonSerializer.Deserialize<TidalPlaylist>(
            "{\"uuid\":\"0f3c3b8e-5a52-4c1e-9d59-2d4f1c0c7a11\",\"title\":\"Late Night\",\"creator\":{\"id\":0},\"created\":\"2021-03-04T10:00:00Z\",\"lastUpdated\":\"2023-05-06T12:00:00Z\"}");

        var playlist = new AppTidalPlaylist(tidalPlaylist);

        Assert.Equal(tidalPlaylist.Created.Ticks, playlist.CreatedTimestampInTicks);
        Assert.Equal(tidalPlaylist.LastUpdated.Ticks, playlist.LastModifiedTimestampInTicks);
    }
}
