/*
 * Shows a Tidal artist radio page. On view initialization it reads the artist from the navigation
 * parameters, fills the header, fetches that artist's radio tracks and turns each track into a
 * list cell. The same cell list is shown on the page and given to the playback-state determinator.
 * Playing reads the tracks back out of those cells, so whatever the list holds is what gets
 * queued. The page's more-sheet wraps the underlying Tidal artist in an artist-radio model.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Music.Base;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Models;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Music.Tidal;

public class TidalArtistRadioDetailsPageViewModel(
	IAppServices appServices,
	IAppManagers appManagers,
	Lazy<ITidalApi> tidalApi,
	INewMusicManager newMusicManager,
	Lazy<IMediaActionSheetManager> mediaActionSheetManager) : TidalRadioDetailsPageBaseViewModel(
		appServices, appManagers, tidalApi, newMusicManager, mediaActionSheetManager)
{
	/// <summary>
	/// Static and shared by every instance; used here only to record failures from background
	/// playback.
	/// </summary>
	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalArtistRadioDetailsPageViewModel));

	// ReSharper disable once MemberCanBePrivate.Global
	// ReSharper disable once ConvertToConstant.Global
	public const string ArtistParameterKey = nameof(ArtistParameterKey);

	/// <summary>
	/// The same container type is passed explicitly when playback starts in OnPlayContent.
	/// </summary>
	protected override ContainerTypeEnum? ContainerTypeEnum => Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.TidalArtistRadio;

	protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
		// Because of the using declaration, the loader stays active until the method exits,
		// including the early return and the awaited track fetch.
		using var loadingScope = PageLoader.CreateLoadingScope();

		var appTidalArtist = ParseNavigationParameterOrThrow<AppTidalArtist>(parameters, ArtistParameterKey);
		// Assigned before the type check, so other overrides can see the item even when header and
		// tracks are skipped.
		ContentItem = appTidalArtist;
		// Header and track list are only filled when the parsed artist is also an AppArtist;
		// otherwise the page keeps its ContentItem with no rows.
		if (appTidalArtist is not AppArtist appArtist)
		{
			return;
		}

		SetHeaderInfo(appArtist?.Image.LargeImageUrl, appArtist?.Name, FeatureResources.TidalArtistRadio, "");

		await GetRadioTracksAndArtist(appArtist?.Id ?? string.Empty);
	}

	protected override Task OnDerivedLoadAsync()
	{
		ContentPlaybackStateDeterminator.Load();
		return base.OnDerivedLoadAsync();
	}

	protected override void NavigateToMediaDetailsSearchPage()
	{
		// The search page needs the artist name, so nothing happens unless ContentItem is an
		// AppArtist.
		if (ContentItem is not AppArtist appArtist)
		{
			return;
		}

		AppServices.Navigation.Media.NavigateToMediaApiSearchPage(Sources.Shared.Models.MediaDataTypesEnum.TidalArtist, appArtist.Name, ContentItem.Id);
	}

	protected override void OnPlayContent(bool shuffle = false)
	{
		if (ContentItem is null)
		{
			return;
		}

		// Tracks are read from the current cells in display order, so playback always matches the
		// rows that were loaded.
		var tracks = CollectionVM.Items.Cast<MediaItemViewModelBase>().Select(x => x.DataSource).Cast<AppTrack>();
		// Runs without awaiting; an exception is logged rather than propagated to the caller.
		BackgroundTask.RunNonBlocking(PlayContentExecutor.PlayTracksNowAsync(tracks, ContentItem.Id, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.TidalArtistRadio, shuffle), exc => _logger.Error(exc, "Media playback failed"));
	}

	protected override MediaListItemCellViewModelBase CreateSheetModelForPageMoreSheet()
	{
		// Matches only when the Tidal artist is non-null; any other case yields an empty cell
		// model.
		if (ContentItem is AppTidalArtist { TidalArtist: { } artist })
		{
			return GetPageItemCellViewModel(new Sources.Radio.Models.AppArtistRadio(artist));
		}

		return new MusicListItemCellViewModel();
	}

	private async Task GetRadioTracksAndArtist(string artistId)
	{
		var tracks = await MediaRetriever.Details.GetTidalArtistRadioAsync(artistId);

		// A null result leaves both the displayed items and the determinator as they were.
		if (tracks is not null)
		{
			var cellVMs = new List<MediaListItemCellViewModelBase>();
			foreach (var appTrack in tracks)
			{
				var cellVM = MainMediaItemCellFactory.ListCellFactory.ConvertTrackToListItemCell(appTrack, new(ItemSelected), new(OnItemMoreAction));
				cellVMs.Add(cellVM);
			}

			CollectionVM.Items = cellVMs;
			// The same list instance goes to the determinator so playback highlighting lines up
			// with the shown rows.
			ContentPlaybackStateDeterminator.SetItems(cellVMs);
		}
	}
}
