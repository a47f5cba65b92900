/*
 * Shows the details of one TIDAL playlist whose Guid arrives as a navigation parameter under
 * PlaylistParameterKey. OnViewInitializedAsync parses the Guid, fetches the playlist through the
 * TIDAL API into AppPlaylist, then fills the labels from it, or shows an error notification when
 * nothing comes back. The base initialization runs last in both cases.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Helpers.Media;
using TidalDurationHelper = OneApp.Helpers.TidalDurationHelper;
using OneApp.Layouts.Archetypes;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;

namespace OneApp.PageModels.Music
{
    public class PlaylistDescriptionPageViewModel : FixedArchetypeModel
    {
        /// <summary>
        /// Callers must put the playlist Guid under this key in the navigation parameters, or
        /// parsing fails before anything is fetched.
        /// </summary>
        public const string PlaylistParameterKey = "PlaylistParameterKey";

        private readonly ITidalApi _tidalApi;
        private readonly IAppManagers _appManagers;

        public PlaylistDescriptionPageViewModel(ITidalApi tidalApi, IAppManagers appManagers)
        {
            _tidalApi = tidalApi;
            _appManagers = appManagers;
            PageTitle = Strings.FeatureResources.GeneralPlaylistDescription;
        }

        public LabelViewModel PlaylistNameTextVM { get; } = new LabelViewModel();
        public LabelViewModel PlaylistByTextVM { get; } = new LabelViewModel();
        public LabelViewModel PlaylistDescriptionTextVM { get; } = new LabelViewModel();
        public LabelViewModel TracksTextVM { get; } = new LabelViewModel();
        public LabelViewModel TracksNumberTextVM { get; } = new LabelViewModel();
        public LabelViewModel LengthTextVM { get; } = new LabelViewModel();
        public LabelViewModel LengthNumberTextVM { get; } = new LabelViewModel();

        /// <summary>
        /// Only GetAppPlaylist sets this; it stays null if the API returns nothing.
        /// </summary>
        private AppTidalPlaylist AppPlaylist { get; set; }

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            var playlistId = this.ParseNavigationParameterOrThrow<Guid>(parameters, PlaylistParameterKey);
            await GetAppPlaylist(playlistId);

            // On a null result every label keeps its empty default, including the static headings.
            if (AppPlaylist is not null)
            {
                PlaylistNameTextVM.Text = AppPlaylist.Title;
                PlaylistByTextVM.Text = AppPlaylist.Subtitle;
                TracksTextVM.Text = Strings.FeatureResources.HeaderLabelTracks;
                // The track count is shown as a plain number with no formatting.
                TracksNumberTextVM.Text = AppPlaylist.NumberOfTracks.ToString();
                LengthTextVM.Text = Strings.FeatureResources.PlaylistDescriptionPageLength;
                LengthNumberTextVM.Text = TidalDurationHelper.GetDurationAsFriendlyText(AppPlaylist.Duration, false);
                PlaylistDescriptionTextVM.Text = AppPlaylist.Description;
            }
            else
            {
                _appManagers.NotificationManager.ShowNotification(
                    new NotificationMessage(
                        Strings.FeatureResources.FailedToGetPlaylistDescription,
                        NotificationType.Error));
            }

            // The base call comes after the labels are filled, so it runs on both the success and
            // the error path.
            await base.OnViewInitializedAsync(parameters);
        }

        private async Task GetAppPlaylist(Guid playlistId)
        {
            // Whatever the API returns is stored directly, so a null result flows into the check
            // in OnViewInitializedAsync.
            AppPlaylist = await _tidalApi.Details.Playlist.GetPlaylistsDetailsAsync(playlistId);
        }
    }
}
