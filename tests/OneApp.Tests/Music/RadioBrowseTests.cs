using System.Reflection;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Playback.NetRadio;
using OneApp.Core.Models.Product;
using OneApp.Factories.Media;
using OneApp.ViewModels.Media;
using OneApp.Sources.Radio.Clients;
using OneApp.Tests.Jobs;
using static OneApp.Tests.Helpers.SpeakerFavoriteAssignerTests;
using Xunit;

namespace OneApp.Tests.Music;

/// <summary>Browsing the radio by genre down to its stations, through the app's radio client and the cloud stand-in.</summary>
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

    /// <summary>The app's services and managers with a selected product; navigation records the radio subviews opened.</summary>
    public class Recording : DispatchProxy
    {
        public static List<(BrowseType Type, string Id)> SubviewsOpened { get; } = [];

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => targetMethod!.Name switch
        {
            "get_Navigation" => DispatchProxy.Create<INavigationService, Recording>(),
            "get_ProductManager" => DispatchProxy.Create<IProductManager, Recording>(),
            "get_SelectedProduct" => DispatchProxy.Create<IProduct, Recording>(),
            "get_ProductInfo" => new ProductInfo { JabberId = "1800.1200298.1@products.vendor.example" },
            nameof(INavigationService.NavigateToRadioBrowseSubview) => Record((BrowseType)args![1]!, (string)args[3]!),
            _ => null,
        };

        private static object? Record(BrowseType type, string id)
        {
            SubviewsOpened.Add((type, id));
            return null;
        }
    }

    [Fact]
    public void AGenreOfTheExploreGenreSectionOpensTheSubviewOfThatGenre()
    {
        var factory = new RadioMediaElementsFactory(DispatchProxy.Create<IAppServices, Recording>(), DispatchProxy.Create<IAppManagers, Recording>());
        var section = (MediaCategoryFlexListCellViewModel)factory.CreateFlexCategory("Genres", [new NetRadioBrowseResult { Id = "g-jazz", Name = "Jazz" }]);

        var jazz = section.FlexLayoutVM.Items[0];
        jazz.Command.Execute(jazz.CommandParameter);

        Assert.Equal([(BrowseType.Genre, "g-jazz")], Recording.SubviewsOpened);
    }

    [Fact]
    public void MyRadioFollowsASpeakerSelectedAfterItWasBuilt()
    {
        // The app's managers with no speaker selected; the handler that follows a later selection is kept.
        EventHandler<EventArg<IProduct>>? followed = null;
        var products = Fake.Of<IProductManager>((m, a) => m.Name == "add_SelectedProductChanged" ? followed = (EventHandler<EventArg<IProduct>>)a[0] : null);
        _ = new RadioOverviewContentPlaybackStateDeterminator(Fake.Of<IAppManagers>((m, _) => m.Name == "get_ProductManager" ? products : null), []);

        Assert.NotNull(followed);
    }
}
