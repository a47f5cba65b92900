using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.NetRadio;
using OneApp.Sources.Radio.Clients;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Music;

/// <summary>Job 30: browsing the radio by genre down to its stations, through the app's radio client and the cloud stand-in.</summary>
[Collection(AppJoin.Globals)]
public class RadioBrowseTests
{
    [Fact]
    public async Task AGenreListsItsSubGenresAndTheStationsOfBoth()
    {
        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);
        var radio = app.Get<INetRadioClient>();

        var genres = await radio.GetBrowseAsync(BrowseType.Genre);
        var jazz = Assert.Single(genres.Result, g => g.Name == "Jazz");
        var sub = await radio.GetBrowseAsync(BrowseType.Genre, jazz.Id);
        Assert.Equal("Smooth Jazz", Assert.Single(sub.Result).Name);

        var stations = await radio.SearchAsync(BrowseType.Genre, jazz.Id);
        Assert.Equal(["Jazz Radio", "Smooth Jazz Denmark"], stations.Results.Select(s => s.Title));
    }
}
