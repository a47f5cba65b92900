/*
 * Shows a Deezer album's detail page. On initialization it adds a release-year tag and an explicit
 * tag to the header, reads the album's favorite state from the Deezer music manager, then fetches
 * the album's tracks from its tracks URL and gives them to the base class as list cells. The same
 * manager adds the album to favorites and removes it. Each track cell's more action opens an
 * action sheet that the base class builds.
 */
namespace OneApp.PageModels.Music.Deezer
{
    using OneApp.Sources.Deezer.Api;
    using OneApp.Sources.Deezer.Models;
    using OneApp.Sources.Deezer.Managers.Interfaces;
    using OneApp.PageModels.Music.Base;
    using OneApp.Factories.Media.Cells;
    using OneApp.ViewModels.Media.Cells;
    using OneApp.Application.Interfaces.Services;
    using OneApp.Core.Interfaces.Managers;
    using OneApp.Sources.Deezer.Retrievers;
    using OneApp.Sources.Shared.Interfaces.Managers;
    using OneApp.Interfaces;
    using OneApp.Controls.ViewModels.Media;
    using OneApp.Core.Models.Product.Playback.TrackInfo;
    using OneApp.Controls.Extensions;
    using OneApp.Controls.ViewModels.Media.PromotionalMedia;

    public class DeezerAlbumDetailsPageViewModel : AlbumDetailsArchetypePageViewmodelBase<AppDeezerAlbum>
    {
        private readonly IDeezerMusicManager _deezerMusicManager;
        private readonly DeezerMediaContentRetriever _contentRetriever;

        public DeezerAlbumDetailsPageViewModel(
            IAppServices appServices,
            IAppManagers appManagers,
            IDeezerMusicManager deezerMusicManager,
            Lazy<IDeezerApi> deezerApi,
            INewMusicManager musicManager,
            Lazy<IMediaActionSheetManager> mediaSheetManager)
            : base(appServices, appManagers, musicManager, mediaSheetManager)
        {
            _deezerMusicManager = deezerMusicManager;
            _contentRetriever = new DeezerMediaContentRetriever(deezerApi);
        }

        protected override async Task OnDerivedViewInitializedAsync(AppDeezerAlbum appAlbum)
        {
            this.HeaderTags.CreateAndAddTag($"{appAlbum.ReleaseYear}");

            // The explicit tag is added before any tracks are known and is hidden at once.
            // GetTracksAsync makes it visible once the loaded tracks have been checked, so the
            // header keeps the order of year tag then explicit tag.
            var explicitTag = this.HeaderTags.AddExplicitTag(false);
            explicitTag.IsVisible = false;

            var isFavorite = _deezerMusicManager.IsMediaFavorite(appAlbum);

            this.SetIsFavorite(isFavorite);

            // Tracks load last, so the header tags and favorite state are set before the track
            // request is awaited.
            await this.GetTracksAsync(explicitTag);
        }

        protected override void NavigateToMediaDetailsSearchPage()
        {
            this.AppServices.Navigation.Media.NavigateToMediaApiSearchPage(Sources.Shared.Models.MediaDataTypesEnum.Deezer_Tracks, this.Album.Title, this.Album.TracksUrl);
        }

        protected override Task<bool> AddItemToFavouritesAsync()
        {
            return this._deezerMusicManager.AddMediaToFavoritesAsync(this.Album);
        }

        protected override Task<bool> RemoveItemFromFavouritesAsync()
        {
            return this._deezerMusicManager.RemoveMediaFromFavoriteAsync(this.Album);
        }

        protected override async void OnItemMoreAction(MediaListItemCellViewModelBase model)
        {
            // Only album track cells open an action sheet; any other cell type is ignored.
            if (model is AlbumTrackListItemCellViewModel cell)
            {
                var actionSheetItemsCell = this.BuildActionSheetAlbumTrackCells(cell);
                await this.MediaSheetManager.OpenActionSheetAsync(actionSheetItemsCell);
            }
        }

        private async Task GetTracksAsync(TagViewModel explicitTag)
        {
            var tracks = await this._contentRetriever.GetDeezerTracksAsync(this.Album.TracksUrl);

            // Each track cell gets two commands: selecting the cell goes to ItemSelected, and its
            // more button goes to OnItemMoreAction.
            var items = MainMediaItemCellFactory.ConvertTracksToAlbumItemCells(
                tracks,
                new Command<AlbumTrackListItemCellViewModel>(this.ItemSelected),
                new Command<AlbumTrackListItemCellViewModel>(this.OnItemMoreAction));

            // The tag is visible when at least one track is explicit. For an empty track list, Any
            // returns false and the tag stays hidden.
            explicitTag.IsVisible = tracks.Any(x => x.IsExplicit);

            this.SetItems(items);
        }
    }
}
