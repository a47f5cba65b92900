/*
 * Shows a Tidal mix. After the base page has been initialized with the mix, the mix's tracks are
 * fetched through a retriever owned by this view model. They are converted to list cells and
 * passed to the base class with SetItems. Adding and removing favourites go to the Tidal favourite
 * manager, with the current Mix as the item.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.PageModels.Music.Base;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Retriever;

namespace OneApp.PageModels.Music.Tidal;

public class TidalMixDetailsPageViewModel : MixDetailsArchetypePageViewModelBase<AppTidalMix>
{
	private readonly TidalMediaContentRetriever _mediaContentRetriever;

	public TidalMixDetailsPageViewModel(
		IAppServices appServices,
		IAppManagers appManagers,
		Lazy<ITidalApi> tidalApi,
		INewMusicManager musicManager,
		Lazy<IMediaActionSheetManager> mediaSheetManager)
		: base(appServices, appManagers, musicManager, mediaSheetManager)
	{
		// The retriever is created per view model from the lazily resolved API.
		_mediaContentRetriever = new TidalMediaContentRetriever(tidalApi);
	}

	protected override async Task OnDerivedViewInitializedAsync(AppTidalMix appMix)
	{
		// The fetch reads Mix.Id from the base class, not the appMix argument.
		await GetTracksAsync();
	}

	protected override Task<bool> AddItemToFavouritesAsync()
	{
		return MusicManager.TidalMusicManager.FavouriteManager.SetItemAsFavouriteAsync(Mix);
	}

	protected override Task<bool> RemoveItemFromFavouritesAsync()
	{
		return MusicManager.TidalMusicManager.FavouriteManager.RemoveItemFromFavouritesAsync(Mix);
	}

	private async Task GetTracksAsync()
	{
		var tracks = await _mediaContentRetriever.Mixes.GetTidalMixTracksAsync(Mix.Id);

		var itemViewModels = new List<MediaListItemCellViewModelBase>();
		foreach (var track in tracks)
		{
			// Each cell is wired to the base selection handler and the base more-action handler.
			var itemViewModel = MainMediaItemCellFactory.ListCellFactory.ConvertTrackToListItemCell(track, new(ItemSelected), new(OnItemMoreAction));
			itemViewModels.Add(itemViewModel);
		}

		SetItems(itemViewModels);
	}
}
