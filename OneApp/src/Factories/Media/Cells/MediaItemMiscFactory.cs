/*
 * Builds grid-cell view models. Featured cells are made from playlists, and home-media cells from
 * DLNA MediaObjects. The selection command is set on each cell, with the cell itself as its
 * parameter.
 */
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Playback;
using OneApp.Sources.Dlna.Models;
using OneApp.Strings;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.Factories.Media.Cells
{
    public class MediaItemMiscFactory : MediaItemCellFactoryBase
    {
        public MediaFeatureGridItemCellViewModel ConvertPlaylistToFeaturedGridItemCell<TAppContentItem>(TAppContentItem appContentItem,
            Command<MediaFeatureGridItemCellViewModel> selectedCommand) where TAppContentItem : IContentItem
        {
            // Only AppPlaylist is supported. Any other item, null included, throws an
            // ArgumentException without being logged.
            if (appContentItem is AppPlaylist appPlaylist)
                return ConvertPlaylistToGridItemCell(appPlaylist, selectedCommand);

            throw new ArgumentException("Type is not supported atm.");
        }

        public MediaHomeMediaCellViewModel ConvertHomeMediaToGridItemCell(MediaObject mediaObject,
            Command<MediaHomeMediaCellViewModel> selectedCommand)
        {
            var viewModel = new MediaHomeMediaCellViewModel
            {
                TitleVM = { Text = mediaObject.Title },
                ImageVM = { ImageUrl = mediaObject.AlbumArtUri },
                Command = selectedCommand
            };
            // Set after the object initializer, because the parameter is the cell being created.
            viewModel.CommandParameter = viewModel;
            viewModel.DataSource = mediaObject;
            
            return viewModel;
        }

        private MediaFeatureGridItemCellViewModel ConvertPlaylistToGridItemCell(AppPlaylist playlist,
            Command<MediaFeatureGridItemCellViewModel> selectedCommand)
        {
            // The cell is built with the playlist label. Once the shared playlist fields are
            // filled, the description is set to the subtitle.
            var viewModel = new MediaFeatureGridItemCellViewModel(FeatureResources.GeneralPlaylist);

            SupplyPlaylistInfo(viewModel, playlist, selectedCommand, false);

            viewModel.DescriptionVM.Text = playlist.Subtitle;
            
            return viewModel;
        }

        public MediaItemMiscFactory()
        {
        }
    }
}
