/*
 * Creates a Tidal user playlist from the name and description form fields when the footer's hero
 * button fires ConfirmationCommand. If the page carries a MediaItemContentId, it then adds that
 * track to the new playlist; otherwise it only confirms the creation. After a successful add it
 * navigates back two pages and shows an interactive notification whose undo action removes the
 * track again. API failures are reported only through notifications, and a failed track add leaves
 * the page open with no message.
 */
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormFields;
using OneApp.Core.Configuration.AppConfiguration;
using OneApp.Core.Constant;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Sources.Shared.Api;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Models;
using OneApp.Strings;
using Microsoft.Maui.Controls;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Music;

public class CreateUserPlaylistPageViewModel : UserPlaylistManagementPageViewModelBase
{
    public CreateUserPlaylistPageViewModel(ITidalApi tidalApi, IAppServices appServices, IAppManagers appManagers)
        : base(tidalApi, appServices, appManagers, FeatureResources.CreateUserPlaylistTitle)
    {
        // The hero button uses the page title as its label and is bound to ConfirmationCommand, so
        // pressing it leads to ConfirmationCommandExecuted.
        FooterViewModel.UseHeroButton(FeatureResources.CreateUserPlaylistTitle, ConfirmationCommand, false);
    }

    /// <summary>
    /// The base member returns void, so this override is async void: the command returns at the
    /// first await and the creation flow finishes on its own.
    /// </summary>
    protected override async void ConfirmationCommandExecuted()
    {
        await CreatePlaylistAsync();
    }

    private async Task CreatePlaylistAsync()
    {
        // The field values are passed as they stand, and a null result from the API is treated as
        // a failure to create.
        var playlist = await TidalApi.UserPlaylists.CreateUserPlaylistAsync(PlaylistNameFormFieldVM.Value, PlaylistDescriptionFormFieldVM.Value);
        if (playlist is not null)
        {
            await AddFirstPlaylistTrackIfAny(playlist);
        }
        else
        {
            AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.TidalErrorMessageFailedToCreatePlaylist, NotificationType.Error));
        }
    }

    private async Task AddFirstPlaylistTrackIfAny(TidalPlaylist tidalPlaylist)
    {
        if (tidalPlaylist is not null)
        {
            //Check first if we have content to add
            if (!string.IsNullOrEmpty(MediaItemContentId))
            {
                // The playlist UUID is sent in its string form, and the returned bool alone
                // decides whether navigation and the undo notification happen.
                var trackSuccessfullyAdded = await TidalApi.UserPlaylists.AddTrackToUserPlaylistAsync(MediaItemContentId, tidalPlaylist.UUID.ToString());
                if (trackSuccessfullyAdded)
                {
                    //Pop twice to page where user can select a playlist
                    AppServices.Navigation.GoBack(2);

                    // Navigation runs before this await, so the notification appears on the page
                    // two steps back rather than on this page.
                    await AppManagers.NotificationManager.ShowInteractiveNotificationAsync(new NotificationMessage(message:FeatureResources.CreateUserPlaylistPageAddedToPlaylist,
                                                                                                                    clickAction:async () =>
                                                                                                                    {
                                                                                                                        // Undo removes the track by position, using as the
                                                                                                                        // index the track count the playlist reported when
                                                                                                                        // it was created. If that count was 0, the index
                                                                                                                        // sent is "0", which is the slot the single added
                                                                                                                        // track occupies.
                                                                                                                        var trackRemoved = await TidalApi.UserPlaylists.RemoveTrackWithIndexFromUserPlaylistAsync(tidalPlaylist.UUID.ToString(), tidalPlaylist.NumberOfTracks.ToString());
                                                                                                                        if (trackRemoved)
                                                                                                                        {
                                                                                                                            ShowNotificationSucessfulUndo();
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            ShowNotificationFailedToRemove();
                                                                                                                        }
                                                                                                                    },
                                                                                                                    actionText: FeatureResources.GeneralUndo));
                }
            }
            else
            {
                //Pop to playlist page
                AppServices.Navigation.GoBack(1);
                // With no track to add, only the creation is confirmed and a single page is
                // popped.
                AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.TidalMessagePlaylistCreated,
                                                                                         NotificationType.Info));
            }
        }
        else
        {
            AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.TidalErrorMessageFailedToCreatePlaylist, NotificationType.Error));
        }
    }

    /// <summary>
    /// Shown after the undo removal reports success.
    /// </summary>
    private void ShowNotificationSucessfulUndo()
    {
        AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralActionUndone,
                                                                                 NotificationType.Info));
    }

    /// <summary>
    /// Shown when the undo removal reports failure, in which case the track stays in the playlist.
    /// </summary>
    private void ShowNotificationFailedToRemove()
    {
        AppManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.TidalErrorMessageFailedToRemoveFromPlaylist,
                                                                                 NotificationType.Error));
    }
}
