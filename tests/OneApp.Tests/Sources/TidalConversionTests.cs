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
}
