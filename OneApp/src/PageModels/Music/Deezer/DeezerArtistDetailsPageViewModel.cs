/*
 * Shows a Deezer artist's detail page. The header takes the artist's large image and name, and the
 * favorite state comes from the Deezer music manager. Three sections are loaded at the same time
 * through the content retriever: top tracks, albums and related artists. Each section holds at
 * most five cells and has a View All button that opens the full list of that kind for the artist's
 * id. The sections go to the base class together only after all three requests finish, in the
 * order tracks, albums, related artists.
 */
namespace OneApp.PageModels.Music.Deezer
{
    using OneApp.Controls.ViewModels.Media;
    using OneApp.Core.Models.Product.Playback.TrackInfo;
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
    using OneApp.Sources.Shared.Models;
    using OneApp.Utilities.Commands;
    using OneApp.Strings;
    using OneApp.ViewModels.Media;
    using OneApp.Controls.ViewModels.Media.PromotionalMedia;

    public class DeezerArtistDetailsPageViewModel : ArtistDetailsArchetypePageViewModelBase<AppDeezerArtist>
    {
        private readonly IDeezerMusicManager _deezerMusicManager;
        private readonly DeezerMediaContentRetriever _mediaContentRetriever;
        /// <summary>
        /// Builds the album and related-artist cells; the track cells come from the static
        /// MainMediaItemCellFactory instead.
        /// </summary>
        private readonly MediaItemListCellFactory _mediaItemListCellFactory;

        public DeezerArtistDetailsPageViewModel(
            IAppServices appServices,
            IAppManagers appManagers,
            IDeezerMusicManager deezerMusicManager,
            Lazy<IDeezerApi> deezerApi,
            INewMusicManager musicManager,
            Lazy<IMediaActionSheetManager> mediaActionSheetManager)
            : base(appServices, appManagers, musicManager, mediaActionSheetManager)
        {
            _deezerMusicManager = deezerMusicManager;
            _mediaItemListCellFactory = new MediaItemListCellFactory();
            _mediaContentRetriever = new DeezerMediaContentRetriever(deezerApi);
        }

        protected override async Task OnDerivedViewInitializedAsync(AppDeezerArtist appArtist)
        {
            // If Image is missing, the ?. operator passes a null URL; the subtitle is left empty.
            this.SetHeaderInfo(appArtist.Image?.LargeImageUrl, appArtist.Name, string.Empty);

            var isFavorite = _deezerMusicManager.IsMediaFavorite(appArtist);

            this.SetIsFavorite(isFavorite);

            // Section loading comes last, so the header and favorite state are set before the
            // three requests are awaited.
            await this.GetArtistDataAsync();
        }

        protected override Task<bool> AddItemToFavouritesAsync()
        {
            return this._deezerMusicManager.AddMediaToFavoritesAsync(this.Artist);
        }

        protected override Task<bool> RemoveItemFromFavouritesAsync()
        {
            return this._deezerMusicManager.RemoveMediaFromFavoriteAsync(this.Artist);
        }

        protected override void NavigateToMediaDetailsSearchPage()
        {
        }

        private async Task GetArtistDataAsync()
        {
            // All three requests start before any of them is awaited, so they run at the same
            // time. The order in which they start does not decide the order of the sections on
            // screen.
            var getTracksTask = GetArtistTracksAsync();
            var getAlbumsTask = GetArtistAlbumsAsync();
            var getRelatedTask = GetRelatedArtistAsync();

            // If any request throws, WhenAll rethrows the error and SetGroupItems is not reached,
            // so this load shows no sections at all.
            await Task.WhenAll([getTracksTask, getAlbumsTask, getRelatedTask]);

            // Result does not block here, because WhenAll has already completed every task.
            var tracksGroup = getTracksTask.Result;
            var albumsGroup = getAlbumsTask.Result;
            var relatedGoup = getRelatedTask.Result;

            // The order of this list sets the display order: tracks, then albums, then related
            // artists.
            var groups = new List<MediaDetailsGroup> { tracksGroup, albumsGroup, relatedGoup };

            this.SetGroupItems(groups);
        }

        private async Task<MediaDetailsGroup> GetArtistTracksAsync()
        {
            var tracks = await this._mediaContentRetriever.Artists.GetDeezerArtistTopTracksAsync(this.Artist.Id);

            var group = new MediaDetailsGroup(FeatureResources.MusicHeaderChartTracks, MediaDetailsGroupType.Tracks);

            group.GroupHeaderVM.SeeAllButtonVM.Text = FeatureResources.GeneralViewAll;
            group.GroupHeaderVM.SeeAllButtonVM.Command = new GuardedRelayCommand(this.SeeMoreTracks);
            group.GroupHeaderVM.SeeAllButtonVM.IsVisible = true;

            // Only the first five top tracks become cells. For example, ten returned tracks give
            // five cells, and three give three cells. The View All button leads to the rest.
            group.AddRange(tracks.Take(5).Select(track => MainMediaItemCellFactory.ConvertTrackToDeezerMusicItemCell(track, new Command<MediaListItemCellViewModelBase>(this.ItemSelected), new Command<MediaListItemCellViewModelBase>(this.OnItemMoreAction))));

            return group;
        }

        /// <summary>
        /// This is the target of the tracks View All button. It passes the top-tracks data type
        /// with the artist's name and id so the see-more page can list the full set.
        /// </summary>
        private void SeeMoreTracks()
        {
            this.AppServices.Navigation.Media.NavigateToMediaApiSeeMore(MediaDataTypesEnum.Deezer_ArtistTopTracks, this.Artist.Name, this.Artist.Id);
        }

        private async Task<MediaDetailsGroup> GetRelatedArtistAsync()
        {
            var similarArtists = await this._mediaContentRetriever.Artists.GetDeezerRelatedArtistsAsync(this.Artist.Id);

            var group = new MediaDetailsGroup(FeatureResources.HeaderLabelRelatedArtists, MediaDetailsGroupType.RelatedArtists);

            group.GroupHeaderVM.SeeAllButtonVM.Text = FeatureResources.GeneralViewAll;
            group.GroupHeaderVM.SeeAllButtonVM.Command = new GuardedRelayCommand(this.SeeMoreArtists);
            group.GroupHeaderVM.SeeAllButtonVM.IsVisible = true;

            // Each related artist becomes a list cell, up to five.
            group.AddRange(similarArtists.Take(5).Select(artist => this._mediaItemListCellFactory.ConvertArtistToListItemCell(artist, new Command<MediaListItemCellViewModelBase>(this.ItemSelected), new Command<MediaListItemCellViewModelBase>(this.OnItemMoreAction))));

            return group;
        }

        /// <summary>
        /// This is the target of the related-artists View All button. It uses the same name and id
        /// pair under the related-artists data type.
        /// </summary>
        private void SeeMoreArtists()
        {
            this.AppServices.Navigation.Media.NavigateToMediaApiSeeMore(MediaDataTypesEnum.Deezer_ArtistRelated, this.Artist.Name, this.Artist.Id);
        }

        private async Task<MediaDetailsGroup> GetArtistAlbumsAsync()
        {
            var artistAlbums = await this._mediaContentRetriever.Artists.GetDeezerArtistAlbumsAsync(this.Artist.Id);

            var group = new MediaDetailsGroup(FeatureResources.HeaderLabelAlbums, MediaDetailsGroupType.Albums);

            group.GroupHeaderVM.SeeAllButtonVM.Text = FeatureResources.GeneralViewAll;
            group.GroupHeaderVM.SeeAllButtonVM.Command = new GuardedRelayCommand(this.SeeMoreArtistAlbums);
            group.GroupHeaderVM.SeeAllButtonVM.IsVisible = true;

            // The same five-cell limit applies here, using the instance factory's album
            // conversion. Each album cell gets the same select and more commands as the other
            // sections.
            group.AddRange(artistAlbums.Take(5).Select(album => this._mediaItemListCellFactory.ConvertAlbumToListItemCell(album, new Command<MediaListItemCellViewModelBase>(this.ItemSelected), new Command<MediaListItemCellViewModelBase>(this.OnItemMoreAction))));

            return group;
        }

        /// <summary>
        /// This is the target of the albums View All button. It lists all of the artist's albums
        /// under the albums data type.
        /// </summary>
        private void SeeMoreArtistAlbums()
        {
            this.AppServices.Navigation.Media.NavigateToMediaApiSeeMore(MediaDataTypesEnum.Deezer_ArtistAlbums, this.Artist.Name, this.Artist.Id);
        }
    }
}
