/*
 * Turns the shared playlist management page into a rename page: the form is prefilled from the
 * loaded playlist, and the Save footer button submits the name and description through the TIDAL
 * API. On success it shows a confirmation and goes back one page; on failure it shows an error and
 * stays on the page.
 */
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;

namespace OneApp.PageModels.Music
{
    public class RenameUserPlaylistPageViewModel : UserPlaylistManagementPageViewModelBase
    {
        public RenameUserPlaylistPageViewModel(ITidalApi tidalApi, IAppServices appServices, IAppManagers appManagers)
            : base(tidalApi, appServices, appManagers, Strings.FeatureResources.RenamePlaylistText)
        {
            // The footer's hero button runs the base ConfirmationCommand, which ends up in
            // ConfirmationCommandExecuted.
            FooterViewModel.UseHeroButton(Strings.FeatureResources.GeneralSave, ConfirmationCommand);
        }

        protected override Task OnDerivedViewInitializedAsync(AppTidalPlaylist appPlaylist)
        {
            if (appPlaylist is not null)
            {
                PlaylistNameFormFieldVM.Value = appPlaylist.Title;
                // A null description becomes an empty string so the form field never holds null.
                PlaylistDescriptionFormFieldVM.Value = appPlaylist.Description ?? string.Empty;
            }
            return Task.CompletedTask;
        }

        protected override async void ConfirmationCommandExecuted()
        {
            // Without a loaded playlist there is no Id to save against, so the tap is ignored with
            // no feedback.
            if (AppPlaylist is null) return;
            var wasChangesApplied = await TidalApi.UserPlaylists.SaveUserPlaylistChangesAsync(PlaylistNameFormFieldVM.Value, PlaylistDescriptionFormFieldVM.Value, AppPlaylist.Id);

            if (wasChangesApplied)
            {
                AppManagers.NotificationManager.ShowNotification(new NotificationMessage(
                                                                      Strings.FeatureResources.ChangesSavedText,
                                                                      type: NotificationType.Success));
                // Navigation goes back only after a successful save; on failure the user stays on
                // the page with the edited values.
                AppServices.Navigation.GoBack(1);
            }
            else
            {
                AppManagers.NotificationManager.ShowNotification(
                    new NotificationMessage(
                        Strings.FeatureResources.TidalErrorMessageFailedToUpdatePlaylist,
                        type: NotificationType.Error));
            }
        }
    }
}
