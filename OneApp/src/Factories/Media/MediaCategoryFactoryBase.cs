/*
 * Shared base for the media category factories: it holds the app services and wires a category
 * header's see-all button. AddHeaderActions calls AddSeeMore, which makes the button visible,
 * labels it by category type and binds it to a command whose parameter is the category itself.
 * When the button is tapped, the handler reads the category's type, title and content id or path
 * to pick a navigation target. Because the category object is passed and not copies of its values,
 * changes made to it after wiring are what navigation receives.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Sources.Shared.Models;
using OneApp.Strings;
using OneApp.ViewModels.Media;

namespace OneApp.Factories.Media;
public abstract class MediaCategoryFactoryBase
{
    public MediaCategoryFactoryBase(IAppServices appServices)
    {
        AppServices = appServices;
    }

    protected IAppServices AppServices { get; }

    protected void AddHeaderActions(MediaCategoryViewModelBase mediaCategory)
    {
        AddSeeMore(mediaCategory);
    }

    protected void AddSeeMore(MediaCategoryViewModelBase mediaCategory)
    {
        mediaCategory.CategoryHeaderViewModel.SeeAllButtonVM.IsVisible = true;
        // Edit-playlist categories read "reorder" because tapping them opens the radio sorting
        // page instead of a longer list.
        if (mediaCategory.IdentificationObject == MediaDataTypesEnum.EditPlaylist)
        {
            mediaCategory.CategoryHeaderViewModel.SeeAllButtonVM.Text = FeatureResources.GeneralReorder;
        }
        else
        {
            mediaCategory.CategoryHeaderViewModel.SeeAllButtonVM.Text = FeatureResources.GeneralViewAll;
        }

        // Each call creates a new Command, so wiring the same category twice replaces the earlier
        // binding.
        mediaCategory.CategoryHeaderViewModel.SeeAllButtonVM.Command = new Command<MediaCategoryViewModelBase>(SeeMoreCategorySelected);
        mediaCategory.CategoryHeaderViewModel.SeeAllButtonVM.CommandParameter = mediaCategory;
    }

    /// <summary>
    /// Recent-item and editorial-selection categories go to the cached see-more page, edit-playlist goes to radio sorting,
    /// and every other type goes to the API see-more page with its content id or path.
    /// </summary>
    private void SeeMoreCategorySelected(MediaCategoryViewModelBase category)
    {
        var mediaDataType = category.IdentificationObject;
        switch (mediaDataType)
        {
            // These recent and editorial types pass only the type and title to the cached page,
            // with no content id or path.
            case MediaDataTypesEnum.RecentsRecords:
            case MediaDataTypesEnum.RecentAlbums:
            case MediaDataTypesEnum.RecentArtists:
            case MediaDataTypesEnum.RecentFavorites:
            case MediaDataTypesEnum.RecentPlaylists:
            case MediaDataTypesEnum.RecentTracks:
            case MediaDataTypesEnum.EditorialSelectionAlbums:
            case MediaDataTypesEnum.EditorialSelectionArtists:
            case MediaDataTypesEnum.EditorialSelectionPlaylist:
            case MediaDataTypesEnum.EditorialSelectionReleasesAlbums:
            case MediaDataTypesEnum.EditorialSelectionSelectionAlbums:
            case MediaDataTypesEnum.EditorialSelectionTracks:
                AppServices.Navigation.Media.NavigateToDeezerCachedMediaSeeMorePage(mediaDataType, category.CategoryHeaderViewModel.Title);
                return;
            // Only the edit-playlist type goes to radio sorting, and no category data is passed
            // with it.
            case MediaDataTypesEnum.EditPlaylist:
                AppServices.Navigation.Media.NavigateToRadioSortingPage();
                return;
            default:
                // Any type not listed above, including enum values added later, falls through to
                // the API page and passes ContentIdOrPath as it stands on the category.
                AppServices.Navigation.Media.NavigateToMediaApiSeeMore(category.IdentificationObject, category.CategoryHeaderViewModel.Title, category.ContentIdOrPath);
                break;
        }
    }
}
