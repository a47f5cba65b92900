/*
 * Shows one "my collection" list as rows and adds a create-playlist button for two data types. The
 * inherited see-more page does most of the work, and this class adds one button, a second event
 * subscription and its own search target. While the page is loaded, every change the Tidal user
 * playlist manager reports removes the matching row. After that, the empty state and the action
 * buttons are refreshed from what is left.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Controls.ViewModels.Media;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Message;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Sources.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Models.Entities;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.Strings;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.ActionButton;
using OneApp.ViewModels.Music.Cells;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Core.Models.Product.Media;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Sources.Tidal.Access;
using OneApp.Core.Models.Images;

namespace OneApp.PageModels.Music;

/// <summary>
/// Derives from the favourites see-more page, so the base favourite subscriptions stay active
/// alongside the playlist one added here.
/// </summary>
public class MediaMyCollectionPlaylistsSeeMorePageViewModel : MediaMyCollectionSeeMorePageViewModel
{
    private readonly ITidalUserPlaylistManager _playlistManager;

    public MediaMyCollectionPlaylistsSeeMorePageViewModel(
        IAppServices appServices
        ,IAppManagers appManagers
        ,ISheetManager sheetManager
        ,INewMusicManager musicManager
        ,IMediaActionSheetManager mediaActionSheetManager
        ,Lazy<IDeezerMusicManager> deezerMusicManager
        ,Lazy<IDeezerApi> deezerApi
        ,Lazy<ITidalMusicManager> tidalMusicManager
        ,Lazy<ITidalApi> tidalApi
        ,Lazy<INetRadioClient> netRadioClient
        ) : base(appServices, appManagers, mediaActionSheetManager, sheetManager, musicManager, deezerMusicManager, tidalMusicManager, deezerApi, tidalApi, netRadioClient)
    {
        // Reading Value creates the Tidal manager at construction time, for every data type this
        // page is opened with.
        _playlistManager = tidalMusicManager.Value.UserPlaylistManager;
    }

    #region Media Button Factory Methods

    protected override List<MediaActionButtonContainerRequest> CreateMediaButtonRequests()
    {
        List<MediaActionButtonContainerRequest> requests = new List<MediaActionButtonContainerRequest>();

        // For both of these data types, the base button set is replaced by one full-width
        // create-playlist button. Every other data type falls through to the base requests.
        if(DataType == MediaDataTypesEnum.UserTidalAlbumList ||DataType == MediaDataTypesEnum.UserTidalPlaylistList) {

            MediaActionButtonViewModel tidalButton =
                new MediaActionButtonViewModel(ImageType.ADD, FeatureResources.GeneralCreateNewPlaylist, true){
                    OuterCommand = new Utilities.Commands.GuardedRelayCommand(GoToCreatePlaylist)
                };

            requests.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Full, tidalButton));

            return requests;
        }

        return base.CreateMediaButtonRequests();
    }
    #endregion Media Button Factory Methods

    #region Getter / Setter

    #endregion Getter / Setter

    #region Event Handling

    /// <inheritdoc />
    protected override Task OnDerivedViewInitializedAsync(ViewModels.Media.Parameters.SeeMoreNavigationParameter parameters)
    {
        // Rows are always shown as a list, whatever parameters arrive.
        this.ShowAsList = true;

        return Task.CompletedTask;
    }

    protected override void OnDerivedLoad()
    {
        // Calling base after subscribing keeps the base favourite subscriptions in place, so both
        // kinds of event update this page.
        _playlistManager.OnUserPlaylistCollectionChanged += OnUserPlaylistCollectionChanged;

        base.OnDerivedLoad();
    }

    protected override Task OnUnloadAsync()
    {
        // This detaches the handler added in OnDerivedLoad before base detaches its own, so a page
        // that has been unloaded no longer reacts to playlist changes.
        _playlistManager.OnUserPlaylistCollectionChanged -= OnUserPlaylistCollectionChanged;

        return base.OnUnloadAsync();
    }

    protected override void GoToSearch()
    {
        AppServices.Navigation.Media.NavigateToMediaMyCollectionSearchPage(DataType);
    }

    private void OnUserPlaylistCollectionChanged(object sender, AppMediaUserPlaylistCollectionChangedEventArgs args)
    {
        // The row whose id matches the event's content item is removed. This happens whatever kind
        // of collection change the event carries.
        this.RemoveContentItemFromMediaItems(args.ContentItem.Id);

        ChangeEmptyStateVisibilityIfNeeded();

        // The button provider gets a copy of the current rows, so it works from the list as it is
        // after the removal.
        MediaButtonRequestProvider.SupplyNewestItems(MediaItems.ToList());
    }
    #endregion Event Handling

    #region Event Emitting

    #endregion Event Emitting

    #region Command Callbacks

    void GoToCreatePlaylist()
    {
        // A null ContentId is passed on as an empty string, because the navigation call takes a
        // string.
        AppServices.Navigation.Media.NavigateToCreateUserPlaylist(ContentId ?? string.Empty);
    }
    #endregion Command Callbacks
}
