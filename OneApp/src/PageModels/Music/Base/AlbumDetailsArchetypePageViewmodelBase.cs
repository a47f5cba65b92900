/*
 * Base view model for an album detail page. During view initialization it reads the album from the
 * navigation parameters, fills the header, and then runs the derived class's setup before the base
 * setup. On load it builds the header buttons and loads the playback state. Playing takes the
 * first group of cells, or the flat item list when there are no groups, attaches the album to each
 * track, reports the played track id and starts playback without awaiting it.
 */
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Enums.Media;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Media;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Shared.Interfaces.Extensions;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.ActionButton;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.PageModels.Music.Base;

public abstract class AlbumDetailsArchetypePageViewmodelBase<TAlbum> : MediaDetailsArchetypePageViewModelBase where TAlbum : AppAlbum
{
    #region Message Keys
    /// <summary>
    /// The interpolated nameof makes the key's value the text "AlbumParameterKey".
    /// </summary>
    public const string AlbumParameterKey = $"{nameof(AlbumParameterKey)}";
    #endregion

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("AlbumDetailsArchetypePageViewmodelBase");

    protected abstract Task OnDerivedViewInitializedAsync(TAlbum appAlbum);

    public AlbumDetailsArchetypePageViewmodelBase(IAppServices appServices, 
                                                  IAppManagers appManagers,
                                                  INewMusicManager newMusicManager, 
                                                  Lazy<IMediaActionSheetManager> mediaActionSheetManager) : base(appServices, appManagers, newMusicManager, mediaActionSheetManager)
    {
    }

    #region Public Properties

    public override bool HasMiniPlayer => true;
    public override bool HasTabbar => true;

    #endregion

    #region Protected Properties

    protected TAlbum Album { get; private set; } = default!;
    /// <summary>
    /// This is empty until OnViewInitializedAsync has assigned Album.
    /// </summary>
    protected override string PageContentItemId => Album?.Id ?? string.Empty;
    protected override ContainerTypeEnum? ContainerTypeEnum => Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Album;

    #endregion

    #region Overrides of MediaDetailsArchetypePageViewModelBase

    protected override MediaListItemCellViewModelBase CreateSheetModelForPageMoreSheet() => GetPageItemCellViewModel(Album);

    #endregion

    #region Protected Methods

    /// <summary>
    /// Builds an action-sheet cell for one album track. It reuses the header image URL and copies
    /// the track's tags, description, title and data source.
    /// </summary>
    protected MusicListItemCellViewModel BuildActionSheetAlbumTrackCells(AlbumTrackListItemCellViewModel albumModel)
    {
        var albumAsMusicTrackModel = new MusicListItemCellViewModel
        {
            // Already have in the VM...
            ImageVM =
            {
                ImageUrl = CollectionVM.HeaderVM.ImageVM.ImageUrl
            }
        };

        foreach (var tag in albumModel.TagsVM.Tags)
        {
            albumAsMusicTrackModel.TagsVM.Tags.Add(tag);
        }

        albumAsMusicTrackModel.DescriptionVM.Text = albumModel.DescriptionVM.Text;
        albumAsMusicTrackModel.TitleVM.Text = albumModel.TitleVM.Text;
        albumAsMusicTrackModel.DataSource = albumModel.DataSource;

        return albumAsMusicTrackModel;
    }

    protected sealed override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Album must be set before the header, the derived initializer and later loads use it.
        Album = ParseNavigationParameterOrThrow<TAlbum>(parameters, AlbumParameterKey);

        SetHeaderInfo(Album.Image?.LargeImageUrl,
                      Album.Title,
                      FeatureResources.AlbumDetailsPageAlbumByArtist.SafeFormat(Album.ArtistNameOrNames()),
                      "");

        // The derived initializer runs after the header is set and before the base initialization.
        await OnDerivedViewInitializedAsync(Album);

        await base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        SetupButtons();
        // Loads the playback state after the buttons are set up.
        ContentPlaybackStateDeterminator.Load(); 
        return base.OnDerivedLoadAsync();
    }

    protected override void NavigateToMediaDetailsSearchPage()
    {
        AppServices.Navigation.Media.NavigateToMediaApiSearchPage(MediaDataTypesEnum.Albums,
                                                                  Album.Title,
                                                                  PageContentItemId);

    }

    /// <summary>
    /// Replaces the flat item list. OnPlayContent uses it only when no group is available.
    /// </summary>
    protected void SetItems(List<AlbumTrackListItemCellViewModel> items)
    {
        CollectionVM.Items = items;
    }

    #endregion

    #region Protected Virtual Methods

    protected virtual void OnPlayContent(bool shuffle = false)
    {
        var tracks = new List<AppTrack>();
        // If items are grouped but no groups exist yet, firstGroup is null and the flat Items list
        // is used. Every cell must be an AlbumTrackListItemCellViewModel whose DataSource is an
        // AppTrack, or the casts throw.
        var firstGroup = CollectionVM.AreItemsGrouped ? CollectionVM.Groups.FirstOrDefault() : null;
        if (firstGroup != null)
        {
            tracks.AddRange(firstGroup.Cast<AlbumTrackListItemCellViewModel>().Select(x => x.DataSource).Cast<AppTrack>());
        }
        else
        {
            tracks.AddRange(CollectionVM.Items.Cast<AlbumTrackListItemCellViewModel>().Select(x => x.DataSource).Cast<AppTrack>());
        }
        
        // Assigns this page's album to each track before playback.
        tracks.ForEach(x => x.Album = Album);

        var firstTrackAsRealApp = tracks.FirstOrDefault();

        // A Deezer track with an alternative id reports that id even when shuffling. Any other
        // track is reported only when not shuffling, and an empty list reports an empty string.
        if(firstTrackAsRealApp is AppDeezerTrack { AlternativeTrack.Id: not null } appDeezerTrack)
        {
            ContentPlaybackStateDeterminator.OnTrackPlayed(appDeezerTrack.AlternativeTrack.Id);
        }
        else
        {
            //NOTE: We send the actual raw track since this has the track that we actually clicked on...If we are shuffing then we will ignore
            if (!shuffle)
            {
                ContentPlaybackStateDeterminator.OnTrackPlayed(firstTrackAsRealApp?.Id ?? string.Empty);
            }
        }

        // Playback runs without being awaited, so failures only reach the logger callback.
        _ = PlayContentExecutor.PlayTracksNowAsync(tracks, Album.Id, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Album, shuffle).RunNonBlocking(_ => { _logger.Error(_, "Media playback failed");});
    }

    #endregion

    #region Private Methods
    
    private void SetupButtons()
    {
        // Each button passes its CommandParameter to OnPlayContent as the shuffle flag. This
        // button passes true.
        var playButtonVm = new MediaActionButtonViewModel(ImageType.PlayAction_WithBg)
        {
            OuterCommand = new Command<bool>(OnPlayContent),
            CommandParameter = true
        };

        // This button passes false as the shuffle flag.
        var shuffleButtonVm = new MediaActionButtonViewModel(ImageType.PlayAction, FeatureResources.Play, true)
        {
            OuterCommand = new Command<bool>(OnPlayContent),
            CommandParameter = false
        };

        // Favorite, play and shuffle fill the row as 1/4 + 1/4 + 1/2.
        List<MediaActionButtonContainerRequest> buttons =
        [
            new(ButtonSizeTypesEnum.Fourth, FavoriteButtonVM), new(ButtonSizeTypesEnum.Fourth, playButtonVm),
            new(ButtonSizeTypesEnum.Half, shuffleButtonVm)
        ];

        CollectionVM.HeaderVM.MediaButtonContainerVM.MediaButtonRequests = buttons;
    }


    #endregion
}
