/*
 * Shows a Tidal playlist. Initialization rebuilds the header tags: the track count, an optional
 * duration and an explicit tag that starts hidden. It then fetches the tracks, converts them to
 * list cells and shows the explicit tag only if some track is explicit. Each load refreshes the
 * favourite flag from the Tidal favourite manager, keyed by Playlist.Id.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.PageModels.Music.Base;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Retriever;
using OneApp.Strings;

namespace OneApp.PageModels.Music.Tidal;

public class TidalPlaylistDetailsPageViewModel : PlaylistDetailsArchetypePageViewModelBase<AppTidalPlaylist>
{
	private readonly TidalMediaContentRetriever _mediaContentRetriever;

	public TidalPlaylistDetailsPageViewModel(
		IAppServices appServices,
		IAppManagers appManagers,
		Lazy<ITidalApi> tidalApi,
		INewMusicManager musicManager,
		ISheetManager sheetManager,
		Core.Interfaces.Services.ITinyMessengerHub tinyMessengerHub,
		Lazy<IMediaActionSheetManager> mediaSheetManager)
		: base(appServices, appManagers, musicManager, sheetManager, tinyMessengerHub, mediaSheetManager)
	{
		_mediaContentRetriever = new TidalMediaContentRetriever(tidalApi);
	}

	/// <summary>
	/// Shortcut used when the favourite state is refreshed on load.
	/// </summary>
	private ITidalFavouriteManager FavouriteManager => MusicManager.TidalMusicManager.FavouriteManager;

	protected override async Task OnDerivedViewInitializedAsync(AppTidalPlaylist appPlaylist)
	{
		await UpdatePageBasedOnPlaylistAsync(appPlaylist);
	}

	protected override Task<bool> AddItemToFavouritesAsync()
	{
		return MusicManager.TidalMusicManager.FavouriteManager.SetItemAsFavouriteAsync(Playlist);
	}

	protected override Task<bool> RemoveItemFromFavouritesAsync()
	{
		return MusicManager.TidalMusicManager.FavouriteManager.RemoveItemFromFavouritesAsync(Playlist);
	}

	protected override Task OnDerivedLoadAsync()
	{
		// The favourite flag is set before the base load runs.
		SetIsFavorite(FavouriteManager.IsFavourite(Playlist.Id));
		return base.OnDerivedLoadAsync();
	}

	protected async Task UpdatePageBasedOnPlaylistAsync(AppTidalPlaylist appPlaylist)
	{
		// A null playlist leaves both the header and the list untouched.
		if (appPlaylist is null)
		{
			return;
		}

		// Clearing first stops the tags from piling up if this method runs again.
		HeaderTags.Tags.Clear();
		// Example: a playlist with 12 tracks gets a tag of "12" followed by a space and the
		// localized tracks label, with no icon.
		HeaderTags.CreateAndAddTag($"{appPlaylist.NumberOfTracks} {FeatureResources.HeaderLabelTracks}", Core.Models.FontImage.FontImageEnum.None);
		AddDurationTagIfNeeded(appPlaylist.Duration);

		// The explicit tag is added now, which fixes its position among the tags. Its visibility
		// is decided only once the tracks are known.
		var explicitTag = HeaderTags.AddExplicitTag(false);
		explicitTag.IsVisible = false;

		await GetTracksAsync(explicitTag);
	}

	private async Task GetTracksAsync(TagViewModel explicitTag)
	{
		// Uses Playlist.Id from the base class, not the argument of the calling method.
		var tracks = await _mediaContentRetriever.Details.GetTidalPlaylistTracksAsync(Playlist.Id, true);

		var itemViewModels = new List<MediaListItemCellViewModelBase>();
		foreach (var track in tracks)
		{
			var itemViewModel = MainMediaItemCellFactory.ListCellFactory.ConvertTrackToListItemCell(track, new(ItemSelected), new(OnItemMoreAction));
			itemViewModels.Add(itemViewModel);
		}

		// Example: a single explicit track among 20 reveals the tag; an empty list gives false, so
		// the tag stays hidden.
		explicitTag.IsVisible = tracks.Any(x => x.IsExplicit);
		SetItems(itemViewModels);
	}
}
