/*
 * Mix-specific details page built on the media details base. On view initialisation it reads the
 * mix from the navigation parameters under MixParameterKey, fills the header, lets the derived
 * page initialise with the mix, and only then runs the base initialisation. Each load rebuilds the
 * shuffle and play buttons and starts the playback-state determinator, which the base class stops
 * on unload. Playback sends every track in the collection to the content executor in the
 * background, with the mix as container.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Media;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Helpers.Media;
using TidalDurationHelper = OneApp.Helpers.TidalDurationHelper;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Media;
using OneApp.PageModels.Media.TagBasedDetails;
using OneApp.Resources.Styles;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Utilities.Commands;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.ActionButton;
using StringResources=OneApp.Strings.FeatureResources;
using System;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Deezer.Models;
using OneApp.Utilities.Threading;
using XButtons=Microsoft.Maui.Controls.Button;
using Command=Microsoft.Maui.Controls.Command; 

namespace OneApp.PageModels.Music.Base;

public abstract class MixDetailsArchetypePageViewModelBase<TMix> : MediaDetailsArchetypePageViewModelBase where TMix : AppMix
{
    /// <summary>
    /// Key under which the navigation parameters carry the mix that OnViewInitializedAsync parses.
    /// </summary>
    public const string MixParameterKey = "MixParameterKey";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MixDetailsArchetypePageViewModelBase<TMix>));
    

    #region Abstract methods
    
    protected abstract Task OnDerivedViewInitializedAsync(TMix appMix);

    #endregion
    
    
    #region Constructor

    protected MixDetailsArchetypePageViewModelBase(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager, Lazy<IMediaActionSheetManager> mediaActionSheetManager) : base(appServices, appManagers, musicManager, mediaActionSheetManager)
    {
    }

    #endregion

    #region Properties

    public override bool HasMiniPlayer => true;
    public override bool HasTabbar => true;

    /// <summary>
    /// Null until OnViewInitializedAsync has run; before that PageContentItemId falls back to an
    /// empty string.
    /// </summary>
    protected TMix Mix { get; private set; }
    
    protected override ContainerTypeEnum? ContainerTypeEnum => OneApp.Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Mix;
    
    protected override string PageContentItemId => Mix?.Id ?? string.Empty;

    #endregion

    #region View lifecycle

    /// <summary>
    /// Mix is set first because the header, the derived hook and later overrides all read it; the
    /// base initialisation runs last.
    /// </summary>
    protected sealed override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        Mix = this.ParseNavigationParameterOrThrow<TMix>(parameters, MixParameterKey);

        // The image URL is null when the mix has no image.
        SetHeaderInfo(Mix.Image?.LargeImageUrl, Mix.Title, Mix.SubTitle);
        
        await OnDerivedViewInitializedAsync(Mix);
        
        await base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// Buttons are rebuilt on every load, and Load is paired with the Unload call in the base
    /// OnUnloadAsync.
    /// </summary>
    protected override Task OnDerivedLoadAsync()
    {
        SetMediaButtons();
        
        ContentPlaybackStateDeterminator.Load();
        
        return base.OnDerivedLoadAsync();
    }

    #endregion

    #region Overrides

    protected override void NavigateToMediaDetailsSearchPage()
    {
        AppServices.Navigation.Media.NavigateToMediaApiSearchPage(MediaDataTypesEnum.Mix, Mix.Title, PageContentItemId);
    }

    protected override MediaListItemCellViewModelBase CreateSheetModelForPageMoreSheet()
    {
        return GetPageItemCellViewModel(Mix);
    }

    /// <summary>
    /// Replaces the whole item list rather than appending to it.
    /// </summary>
    protected void SetItems(List<MediaListItemCellViewModelBase> items)
    {
        CollectionVM.Items = items;
    }
    
    /// <summary>
    /// The query is deferred, so the casts run at FirstOrDefault and again when the executor
    /// enumerates it. Every item must be a MusicListItemCellViewModel with an AppTrack data source,
    /// or Cast throws.
    /// </summary>
    protected virtual void OnPlayContent(bool shuffle = false)
    {
        // Mix browse only supports tracks that's why we retrieve this way
        var items = CollectionVM.Items.Cast<MusicListItemCellViewModel>().Select(x => x.DataSource).Cast<AppTrack>();
        // When a Mix contains Deezer content we also need to react to the equivalent Tidal track
        AppTrack appTrack = items.FirstOrDefault();
        // A Deezer first track with an alternative id marks that id even when shuffling. Otherwise
        // the first track is marked only without shuffle; with an empty list, appTrack is null and
        // an empty id is passed.
        if (appTrack is AppDeezerTrack appDeezerTrack && appDeezerTrack.AlternativeTrack?.Id is { } alternativeMomoModelId)
        {
            // Deezer surfaces Tidal content on the Discovery tab so we need to make sure we react to it
            ContentPlaybackStateDeterminator.OnTrackPlayed(alternativeMomoModelId);
        }
        else if (!shuffle)
        {
            // First track will be the initially playing track
            ContentPlaybackStateDeterminator.OnTrackPlayed(appTrack?.Id ?? string.Empty);
        }
        
        // BackgroundTask is used to make playback responsive and avoid UI thread hanging waiting for probably a server response, while it is actually playing on a player
        BackgroundTask.RunNonBlocking(PlayContentExecutor.PlayTracksNowAsync(items, Mix.Id, OneApp.Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Mix, shuffle), exc =>_logger.Error(exc, "Media playback failed"));
    }
    
    /// <summary>
    /// Adds a tag only when the helper returns non-empty text for the duration.
    /// </summary>
    protected void AddDurationTagIfNeeded(int duration)
    {
        var durationString = TidalDurationHelper.GetDurationAsFriendlyText(duration);
        if (!string.IsNullOrEmpty(durationString))
        {
            HeaderTags.CreateAndAddTag(durationString);
        }
    }
    
    #endregion

    #region Private methods

    /// <summary>
    /// Both buttons run OnPlayContent; the shuffle-icon button passes true and the play button
    /// passes false, which selects shuffled or ordered playback.
    /// </summary>
    private void SetMediaButtons()
    {
        var playButton = new MediaActionButtonViewModel(ImageType.Icon_Bold_Shuffle) 
        { 
            OuterCommand = new Microsoft.Maui.Controls.Command<bool>(OnPlayContent),
            CommandParameter = true
        };
        var playAllButton = new MediaActionButtonViewModel(ImageType.Icon_Bold_Play, StringResources.Play, true)
        {
            OuterCommand = new Microsoft.Maui.Controls.Command<bool>(OnPlayContent),
            CommandParameter = false
        };
        var buttonContainers = new List<MediaActionButtonContainerRequest>
        { 
            new (ButtonSizeTypesEnum.Half, playButton),
            new (ButtonSizeTypesEnum.Half, playAllButton)
        };
        // Assigning a new list replaces any buttons set by an earlier load.
        CollectionVM.HeaderVM.MediaButtonContainerVM.MediaButtonRequests = buttonContainers;
    }

    #endregion
}
