/*
 * Builds a branded-card list cell from playlists. Each playlist becomes one card whose tap opens
 * that playlist's detail page through navigation, and whose play button runs the caller's command
 * with the same playlist. The cell has one item per playlist, in input order, and an empty list
 * gives an empty cell.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Models.Playback;
using OneApp.Logging;
using OneApp.ViewModels.Media;

namespace OneApp.Factories.Media;
public class MediaBrandCardCategoryFactory(IAppServices appServices) : MediaCategoryFactoryBase(appServices)
{
    private readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaBrandCardCategoryFactory));

    public MediaCategoryBrandedCardListCellViewModel CreateCardListCategory(
        List<AppPlaylist> playlists,
        RelayCommand<AppPlaylist> playContentCommand)
    {
        var viewModel = new MediaCategoryBrandedCardListCellViewModel();

        foreach (var playlist in playlists)
        {
            var category = new MediaCategoryBrandedCardModel(new BrandCardViewModel
            {
                Command = new RelayCommand<AppPlaylist>(BrandSelected),
                CommandParameter = playlist,
                ImageVM =
                {
                    ImageUrl = playlist.Image.LargeImageUrl
                }
            });

            // Every card shares the caller's one play command, and only the playlist passed as
            // parameter tells the cards apart.
            category.PlayButtonVM.Command = playContentCommand;
            category.PlayButtonVM.CommandParameter = playlist;

            viewModel.Items.Add(category);
        }

        return viewModel;
    }

    private void BrandSelected(AppPlaylist playlist)
    {
        AppServices.Navigation.Media.NavigateToTidalPlaylistDetails(playlist);
    }
}
