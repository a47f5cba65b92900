using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Media;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Interfaces.Models.Images;
using OneApp.Sources.Shared.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.ActionButton;

// ReSharper disable SuggestBaseTypeForParameter

namespace OneApp.PageModels.Music.Base;

/// <summary>
/// Base for artist detail pages: reads the artist from the navigation parameters and plays the
/// first group of listed tracks as an artist container. For the TidalDratedex provider it also adds an
/// artist-radio button.
/// </summary>
public abstract class ArtistDetailsArchetypePageViewModelBase<TArtist> : MediaDetailsArchetypePageViewModelBase  where TArtist: AppArtist
{
    #region Message Keys
    public const string ArtistParameterKey = $"{nameof(ArtistParameterKey)}";
    #endregion

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ArtistDetailsArchetypePageViewModelBase");

    protected abstract Task OnDerivedViewInitializedAsync(TArtist appArtist);

    protected ArtistDetailsArchetypePageViewModelBase(IAppServices appServices, 
                                                      IAppManagers appManagers,
                                                      INewMusicManager musicManager, 
                                                      Lazy<IMediaActionSheetManager> mediaActionSheetManager) : base(appServices, appManagers, musicManager, mediaActionSheetManager)
    {
        //NOTE: Font awesome user circle...doesn't have an artist image for some reason
        CollectionVM.HeaderVM.ImageVM.UseRoundImage = true;
    }

    #region Public Properties

    public override bool HasMiniPlayer => true;
    public override bool HasTabbar => true;

    #endregion

    #region Protected Properties

    /// <summary>
    /// Stays default until OnViewInitializedAsync parses the parameter; PageContentItemId guards
    /// against that with an empty string.
    /// </summary>
    protected TArtist Artist { get; private set; } = default!;
    protected override string PageContentItemId => Artist?.Id ?? string.Empty;
    protected override ContainerTypeEnum? ContainerTypeEnum => Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Artist;
    /// <summary>
    /// Artist pages turn off content search.
    /// </summary>
    protected override bool CanSearchContent => false;

    #endregion
    #region Overrides of MediaDetailsArchetypePageViewModelBase

    protected sealed override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Throws if the parameter is missing or invalid, so Artist is set before the derived hook
        // and base initialization run.
        Artist = ParseNavigationParameterOrThrow<TArtist>(parameters, ArtistParameterKey);

        await OnDerivedViewInitializedAsync(Artist);

        await base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        SetupButtons();
        
        ContentPlaybackStateDeterminator.Load(); //We do this lazily...

        return base.OnDerivedLoadAsync();
    }

    protected override MediaListItemCellViewModelBase CreateSheetModelForPageMoreSheet() => GetPageItemCellViewModel(Artist);

    #endregion
    #region Protected Methods

    protected void SetGroupItems(ICollection<MediaDetailsGroup> groups)
    {
        // The flag is set before the groups are added, so anything reacting to the new groups
        // already sees grouped mode.
        CollectionVM.AreItemsGrouped = true;

        //Note (AddRangeOnUI requires a List<T>)
        CollectionVM.Groups.AddRangeOnUI(groups);
    }
    #endregion

    #region Protected Virtual Methods

    protected virtual void OnPlayContent(bool shuffle = false)
    {
        Unfinished.Tidal.TODO("XXX DRATEDEX products actually need the entire list (max of 300) in order to play...so we need to get the tracks before (since we only have 5 or 10 in CollectionVM.Groups.FirstOrDefault())");
        // Only the first group is played. Null means there are no groups at all; an empty first
        // group gives an empty list. The cast throws if a cell is not a MusicListItemCellViewModel
        // or its data source is not an AppTrack.
        var tracks = CollectionVM.Groups.FirstOrDefault()?.Cast<MusicListItemCellViewModel>().Select(x => x.DataSource).Cast<AppTrack>().ToList();

        // Playback is skipped only when there are no groups; an empty group still goes on to start
        // playback.
        if (tracks == null)
        {
            _logger.Warn("No tracks available");
            return;
        }

        // Null when the first group is empty; an empty id is then reported below.
        var firstTrackAsRealApp = tracks.FirstOrDefault();

        //NOTE: The track that listed for the played artist don't listed the track that is actually played within their library
        //      so we must get that from the actual data source track
        if(firstTrackAsRealApp is AppDeezerTrack { AlternativeTrack.Id: not null } appDeezerTrack)
        {
            ContentPlaybackStateDeterminator.OnTrackPlayed(appDeezerTrack.AlternativeTrack.Id);
        }
        else
        {
            //NOTE: We send the actual raw track since this has the track that we actually clicked on...If we are shuffing then we will ignore
            if (!shuffle)
            {
                // Outside shuffle, the first listed track is reported as the one now playing.
                ContentPlaybackStateDeterminator.OnTrackPlayed(firstTrackAsRealApp?.Id ?? string.Empty);
            }
        }

        // Errors are logged only; the call is not awaited.
        _ = PlayContentExecutor.PlayTracksNowAsync(tracks, Artist.Id, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Artist, shuffle).RunNonBlocking(_ => { _logger.Error(_, "Media playback failed");});
    }

    #endregion

    #region Private Methods

    private void GoToArtistRadio(TArtist artist)
    {
        AppServices.Navigation.Media.NavigateToTidalArtistRadioDetails(artist);
    }
    private void SetupButtons()
    {
        var playButtonVm = new MediaActionButtonViewModel(ImageType.PlayAction_WithBg)
        {
            OuterCommand = new Command<bool>(OnPlayContent),
            CommandParameter = true
        };

        var shuffleButtonVm = new MediaActionButtonViewModel(ImageType.PlayAction, FeatureResources.Play, true)
        {
            OuterCommand = new Command<bool>(OnPlayContent),
            CommandParameter = false
        };

        var buttons = new List<MediaActionButtonContainerRequest>();
        // Only TidalDratedex gets the artist-radio button, so the row switches from quarter widths to
        // fifth widths. Both layouts fill the row: 1/4+1/4+1/2 and 1/5+1/5+1/5+2/5.
        if (MusicManager.SelectedMusicProvider is MusicProviderTypesEnum.TidalDratedex)
        {
            var artistRadioVM = new MediaActionButtonViewModel(ImageType.CircleXmark_ZoomIndicated, null, false)
            {
                OuterCommand = new Command<TArtist>(GoToArtistRadio),
                CommandParameter = Artist
            };
            // Changes the favorite button's shared icons to plus and minus for this provider only.
            FavoriteButtonVM.UpdateButtonImageTypes(ImageType.PlusAction, ImageType.MinusAction);

            buttons.Add(new(ButtonSizeTypesEnum.Fifth, FavoriteButtonVM));
            buttons.Add(new(ButtonSizeTypesEnum.Fifth, artistRadioVM));
            buttons.Add(new(ButtonSizeTypesEnum.Fifth, playButtonVm));
            buttons.Add(new(ButtonSizeTypesEnum.TwoFifths, shuffleButtonVm));
        }
        else
        {
            buttons.Add(new(ButtonSizeTypesEnum.Fourth, FavoriteButtonVM));
            buttons.Add(new(ButtonSizeTypesEnum.Fourth, playButtonVm));
            buttons.Add(new(ButtonSizeTypesEnum.Half, shuffleButtonVm));
        }

        CollectionVM.HeaderVM.MediaButtonContainerVM.MediaButtonRequests = buttons;
    }

    #endregion
}
