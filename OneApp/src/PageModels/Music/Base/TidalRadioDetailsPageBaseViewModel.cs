/*
 * Base for Tidal radio detail pages. It creates a Tidal content retriever for derived classes and
 * lays out the play and shuffle buttons once, in the constructor. Derived classes set the content
 * item and decide how playback starts through OnPlayContent. Until the content item is set, the
 * page id is empty and the page's more-sheet gets a blank cell.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Analytics.Dependencies;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.ServicesInternal.Media;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.ViewModels.Media.Content;
using OneApp.Core.Extensions;
using OneApp.Core.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Helpers.Analytics;
using OneApp.Helpers.Media;
using OneApp.Logging;
using OneApp.PageModels.Interfaces;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Retriever;
using OneApp.Sources.Tidal.UI.ContentAccess;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Exceptions;
using OneApp.ViewModels.Base;
using OneApp.Core.Interfaces.Playback;
using OneApp.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.ViewModels.Media.ActionButton;
using OneApp.Core.Models.Images;
using OneApp.Strings;
using Command = Microsoft.Maui.Controls.Command;

namespace OneApp.PageModels.Music.Base;

public abstract class TidalRadioDetailsPageBaseViewModel : MediaDetailsArchetypePageViewModelBase
{
    /// <summary>
    /// Key for the content id in the navigation parameters; nameof makes its value the string
    /// ContentIdParameterKey.
    /// </summary>
    public const string ContentIdParameterKey = nameof(ContentIdParameterKey);

    public TidalRadioDetailsPageBaseViewModel(
        IAppServices appServices,
        IAppManagers appManagers,
        Lazy<ITidalApi> tidalApi,
        INewMusicManager newMusicManager,
        Lazy<IMediaActionSheetManager> mediaActionSheetManager)
        : base(appServices, appManagers, newMusicManager, mediaActionSheetManager)
    {
        MediaRetriever = new TidalMediaContentRetriever(tidalApi);
        // Runs during construction, so the button layout reflects whichever product is selected at
        // that moment and is not rebuilt anywhere in this class.
        SetupButtons();
    }

    public override bool HasMiniPlayer => true;
    public override bool HasTabbar => true;
    /// <summary>
    /// Null until a derived class assigns it; PageContentItemId and the more-sheet each fall back
    /// when it is missing.
    /// </summary>
    protected IContentItem? ContentItem { get; set; }

    protected TidalMediaContentRetriever MediaRetriever { get; }

    protected abstract void OnPlayContent(bool shuffle = false);

    protected override string PageContentItemId => ContentItem?.Id ?? string.Empty;

    protected string GetContentItemId(IDictionary<string, string> navigationParameters)
    {
        // Returns an empty string instead of null whenever the parse yields null, so callers never
        // see a null id.
        return ParseNavigationParameter<string>(navigationParameters, ContentIdParameterKey) ??
               string.Empty;
    }

    /// <summary>
    /// Both favourite overrides defer unchanged to the base implementation.
    /// </summary>
    protected override Task<bool> AddItemToFavouritesAsync()
    {
        return base.AddItemToFavouritesAsync();
    }

    protected override Task<bool> RemoveItemFromFavouritesAsync()
    {
        return base.RemoveItemFromFavouritesAsync();
    }

    protected override MediaListItemCellViewModelBase CreateSheetModelForPageMoreSheet()
    {
        if (ContentItem != null)
        {
            return GetPageItemCellViewModel(ContentItem);
        }
        // Before ContentItem is set, the sheet gets an empty cell rather than null.
        return new MusicListItemCellViewModel();
    }

    protected void SetupButtons()
    {
        var playButton = new MediaActionButtonViewModel(
            ImageType.FontAwesome_PlayCircle)
        {
            OuterCommand = new Microsoft.Maui.Controls.Command<bool>(OnPlayContent),
            CommandParameter = true,
        };

        var shuffleButton = new MediaActionButtonViewModel(
            ImageType.FontAwesome_Shuffle,
            FeatureResources.Play,
            isDarkButtonStyle: true)
        {
            OuterCommand = new Microsoft.Maui.Controls.Command<bool>(OnPlayContent),
            CommandParameter = false,
        };

        var mediaButtonRequests = new List<MediaActionButtonContainerRequest>();

        // When IsMozartProduct returns true, play and shuffle each take half the width. Any other
        // product gets only the shuffle-icon button at full width, and a missing product counts as
        // false.
        if (AppManagers.ProductManager.SelectedProduct?.IsMozartProduct() == true)
        {
            mediaButtonRequests.Add(new (ButtonSizeTypesEnum.Half, playButton));
            mediaButtonRequests.Add(new (ButtonSizeTypesEnum.Half, shuffleButton));
        }
        else
        {
            mediaButtonRequests.Add(new (ButtonSizeTypesEnum.Full, shuffleButton));
        }

        CollectionVM.HeaderVM.MediaButtonContainerVM.MediaButtonRequests = mediaButtonRequests;
    }

}
