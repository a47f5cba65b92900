using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Playback.NetRadio;
using OneApp.Factories.Media;
using OneApp.Interfaces;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Radio.Retrievers;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.ViewModels.Media;

namespace OneApp.Builders.Media;

public class RadioViewBuilder
{
    private readonly RadioContentRetriever _radioContentRetriever;
    private readonly MediaCategoryBuilder _categoryBuilder;
    private readonly RadioMediaElementsFactory _radioMediaElementsFactory;
    private readonly Lazy<INetRadioClient> _radioClient;
    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;
    
    public RadioViewBuilder(
        Lazy<INetRadioClient> netRadioClient,
        IAppServices appServices,
        IAppManagers appManagers,
        IMediaActionSheetManager mediaActionSheetManager,
        INewMusicManager musicManager)
    {
        _radioClient = netRadioClient;
        
        _appServices = appServices;
        _appManagers = appManagers;
        
        _radioContentRetriever = new RadioContentRetriever(netRadioClient);
        var categoryFactories = new MediaCategoryFactories(
            appServices,
            appManagers,
            musicManager,
            mediaActionSheetManager);
        _categoryBuilder = new MediaCategoryBuilder(categoryFactories);
        _radioMediaElementsFactory = new RadioMediaElementsFactory(appServices, appManagers);
    }

    private INetRadioClient NetRadioClient => _radioClient.Value;

    public async Task BuildRadioViewAsync(MediaOverviewContentViewModel mediaOverviewContentViewModel)
    {
        mediaOverviewContentViewModel.Categories.Clear();
        var categories = new List<MediaCategoryViewModelBase>();

        await BuildFavouritesCategoryAsync(categories);
        await BuildNearbyCategoryAsync(categories);
        await BuildBrowseAsync(categories);
        BuildExploreCategory(categories);
        
        foreach (var category in categories)
        {
            mediaOverviewContentViewModel.Categories.Add(category);
        }
    }

    private async Task BuildFavouritesCategoryAsync(List<MediaCategoryViewModelBase> categories)
    {
        var favouriteRadios = await _radioContentRetriever.GetFavouritesAsync();

        if (favouriteRadios != null && favouriteRadios.Any())
        {
            _categoryBuilder.AddSuggestedCategory(
                categories,
                FeatureResources.GeneralMyStations,
                MediaDataTypesEnum.Radio,
                favouriteRadios,
                contentIdOrPath: string.Empty);
        }
    }
    
    private async Task BuildNearbyCategoryAsync(List<MediaCategoryViewModelBase> categories)
    {
        var nearbyRadios = await _radioContentRetriever.GetNearbyAsync();

        if (nearbyRadios != null && nearbyRadios.Any())
        {
            var radios = new MediaContentCategory<AppRadio>(MediaDataTypesEnum.RadioPlaylist, true)
            {
                Items = nearbyRadios.Take(10).ToList(),
            };
            _categoryBuilder.AddListCategory(categories, radios, false);
        }
    }

    private async Task BuildBrowseAsync(List<MediaCategoryViewModelBase> categories)
    {
        var browseResult = await NetRadioClient.GetBrowseAsync(BrowseType.Genre);
        
        if (browseResult.IsSuccess)
        {
            var browseResults = browseResult.Result;
            if (browseResults != null)
            {
                var exploreview = _radioMediaElementsFactory.CreateFlexCategory(
                    FeatureResources.NetRadioExploreGenre,
                    browseResults);
                categories.Add(exploreview);
            }
        }
    }

    private void BuildExploreCategory(List<MediaCategoryViewModelBase> categories)
    {
        var actionCellViewModels = new List<OneApp.Controls.ViewModels.ListItems.ActionCell.CommandActionCellViewModel>
        {
            new(FeatureResources.NetRadioExploreLanguage,
                new GuardedRelayCommand(OpenLanguage), ImageType.Chevron, isEnabled: true),
            new(FeatureResources.NetRadioExploreLocation,
                new GuardedRelayCommand(OpenLocation), ImageType.Chevron, isEnabled: true)
        };
        var exploreSection = new MediaCategoryListOfActionCellViewModel(
            FeatureResources.NetRadioExplore, MediaDataTypesEnum.RadioExplore, string.Empty)
        {
            Items = actionCellViewModels
        };
        categories.Add(exploreSection);
    }

    private void OpenLocation()
        => _appServices.Navigation.NavigateToRadioBrowseSubview(_appManagers.ProductManager.SelectedProduct.ProductInfo.JabberId,
            BrowseType.Location, FeatureResources.NetRadioExploreLocation, string.Empty);

    private void OpenLanguage()
        => _appServices.Navigation.NavigateToRadioBrowseSubview(_appManagers.ProductManager.SelectedProduct.ProductInfo.JabberId,
            BrowseType.Language, FeatureResources.NetRadioExploreLanguage, string.Empty);
}
