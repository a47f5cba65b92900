using System.Reflection;
using System.Text.Json;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Models.Product.Media;
using OneApp.Factories.Media.Cells;
using OneApp.PageModels.Music;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.ViewModels.Media.Parameters;
using Xunit;

namespace OneApp.Tests.Music;

/// <summary>The search page over the user's favourite Deezer tracks: filtering the list and unfavouriting from it.</summary>
public class MyCollectionSearchTests
{
    /// <summary>The music manager with Deezer selected; it keeps the page's favourite-changed handler.</summary>
    public class Favourites : DispatchProxy
    {
        public static EventHandler<AppMediaFavouriteChangeEventArgs>? FavoriteChanged { get; set; }

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => targetMethod!.Name switch
        {
            "get_SelectedMusicProvider" => MusicProviderTypesEnum.Deezer,
            "get_DeezerMusicManager" => DispatchProxy.Create<IDeezerMusicManager, Favourites>(),
            "add_FavoriteChanged" => FavoriteChanged = (EventHandler<AppMediaFavouriteChangeEventArgs>)args![0]!,
            _ => null,
        };
    }

    /// <summary>The collection search page with two favourite tracks as its loaded items.</summary>
    public class TwoFavouriteTracks() : MediaMyCollectionSearchPageViewModel(null!, null!, DispatchProxy.Create<INewMusicManager, Favourites>(), null!, null!, null!, null!, null!, null!)
    {
        public static AppDeezerTrack NeonRain { get; } = new(new DeezerTrack { Id = 3001, Title = "Neon Rain" });

        protected override Task<List<MediaItemViewModelBase>> GetItemsAsync() => Task.FromResult(
            new[] { NeonRain, new AppDeezerTrack(new DeezerTrack { Id = 3002, Title = "Paper Boats" }) }
                .Select(t => (MediaItemViewModelBase)MainMediaItemCellFactory.ListCellFactory.ConvertContentItemToListItemCell(t, null, null))
                .ToList());
    }

    [Fact]
    public async Task AnUnfavouritedTrackStaysOffTheListWhenTheSearchTextChanges()
    {
        var page = new TwoFavouriteTracks();
        await page.SetParametersAsync(new Dictionary<string, string>
        {
            [MediaSeeMoreSearchPageViewModelBase.SeeMoreNavigationParameterKey] =
                JsonSerializer.Serialize(new SeeMoreNavigationParameter { Title = "Tracks", MediaDataType = MediaDataTypesEnum.DeezerFavoriteTrack }),
        });
        await page.LoadAsync();

        Favourites.FavoriteChanged!(null, new AppMediaFavouriteChangeEventArgs(TwoFavouriteTracks.NeonRain, false));
        Assert.Equal(["3002"], page.MediaItems.Select(i => i.Id));

        // Typing a letter, then clearing the text again.
        page.SearchBarViewModel.SearchChangedCommand.Execute("n");
        Assert.Empty(page.MediaItems);
        page.SearchBarViewModel.SearchChangedCommand.Execute(string.Empty);
        Assert.Equal(["3002"], page.MediaItems.Select(i => i.Id));
    }
}
