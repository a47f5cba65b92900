/*
 * Builds the music settings list: a row for the selected streaming provider, rows for TIDAL,
 * Deezer and Spotify, a HomeMedia row and, on iOS only, a Controls row, each opening its own page
 * when tapped. The constructor builds the list once while both sign-in flags are still false.
 * OnDerivedLoadAsync then asks the credentials manager and the identity services for the sign-in
 * state, stores it, and rebuilds the list so that the "signed in" subtitles appear. Finally it
 * passes the TIDAL sign-in state to the subscription helper, which shows or hides the snackbar
 * held in NotificationVM.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Media;
using OneApp.Helpers.Music;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Access;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Strings;

namespace OneApp.PageModels.Music
{
    public class MusicSettingsPageViewModel : ListArchetypeViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MusicSettingsPageViewModel));

        private readonly IAppServices _appServices;
        private readonly INewMusicManager _musicManager;
        private readonly IDeezerIdentity _deezerAccessToken;
        private readonly INotificationManager _notificationManager;
        private readonly ICredentialsManager _credentialsManager;
        private readonly ITidalIdentity _tidalIdentity;
        private readonly SubscriptionNotificationHelper _subscriptionNotificationHelper;

        private CommandActionCellViewModel _musicProviderCommand;
        private bool _isSignedInToDeezer;
        private bool _isSignedInToTidal;

        /// <summary>
        /// Only the four service arguments are checked for null; appServices and musicManager are
        /// read during GenerateMusicActionList, so a null for either of them fails there instead.
        /// </summary>
        public MusicSettingsPageViewModel(IAppServices appServices,
                                          INewMusicManager musicManager,
                                          IBrowserService browser,
                                          ITinyMessengerHub tinyMessengerHub,
                                          IDeezerIdentity deezerAccessToken,
                                          INotificationManager notificationManager,
                                          ICredentialsManager credentialsManager,
                                          ITidalIdentity tidalIdentity)
        {
            PageTitle = FeatureResources.PageTitleSettingsMusic;
            _appServices = appServices;
            _musicManager = musicManager;

            _deezerAccessToken = deezerAccessToken.ThrowIfParameterIsNull();
            _notificationManager = notificationManager.ThrowIfParameterIsNull();
            _credentialsManager = credentialsManager.ThrowIfParameterIsNull();
            _tidalIdentity = tidalIdentity.ThrowIfParameterIsNull();
            _ = tinyMessengerHub.ThrowIfParameterIsNull();

            // At this point no load has run yet, so both sign-in flags are false and the TIDAL and
            // Deezer rows are built without a subtitle.
            GenerateMusicActionList();

            // The snackbar must exist before the helper is constructed, because the helper is
            // given this instance to show or hide; it starts hidden until the helper decides
            // otherwise.
            NotificationVM = new AppSnackbarViewModel(string.Empty, true);
            NotificationVM.IsVisible = false;
            _subscriptionNotificationHelper = new SubscriptionNotificationHelper(appServices, _musicManager, browser, NotificationVM);
        }

        public AppSnackbarViewModel NotificationVM { get; }

        /// <summary>
        /// Raises change notification through Set, while the TIDAL flag is a plain field; both
        /// flags only reach the rows when the list is rebuilt.
        /// </summary>
        public bool IsSignedInToDeezer
        {
            get => _isSignedInToDeezer;
            private set => Set(ref _isSignedInToDeezer, value);
        }

        private bool IsiOSPlatform => _appServices.DeviceInformation.PlatformType == Core.Models.DeviceInfo.PlatformType.iOS;

        protected override async Task OnDerivedLoadAsync()
        {
            // Deezer counts as signed in only when stored credentials exist and the identity also
            // reports authenticated, so being authenticated with no stored credentials gives
            // false.
            var credentials = await _credentialsManager.TryGetCredentialsAsync(_credentialsManager.DeezerKey);
            var isAuthenticated = await _deezerAccessToken.IsAuthenticatedAsync();
            IsSignedInToDeezer = isAuthenticated && credentials != null;

            // TIDAL sign-in relies on the identity check alone and reuses the same local variable.
            isAuthenticated = await _tidalIdentity.IsAuthenticatedAsync();
            _isSignedInToTidal = isAuthenticated;
            // Rows copy the flags only when they are created, so the list must be rebuilt after
            // the flags change or the subtitles would stay stale.
            GenerateMusicActionList();
            // Runs after the list is rebuilt and receives only the TIDAL flag; the Deezer state
            // plays no part in the snackbar.
            _subscriptionNotificationHelper.ShowOrHideAppNotification(_isSignedInToTidal);
        }

        /// <summary>
        /// Generates the list of music settings actions.
        /// </summary>
        private void GenerateMusicActionList()
        {
            var musicActionList = new ObservableCollection<ActionCellBaseViewModel>();

            // Any provider other than Tidal, including none, shows "Deezer" in the first row's
            // text.
            var providerSubTitle = _musicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal ? "TIDAL" : "Deezer";
            // The field is replaced on every rebuild, so it always refers to the row in the
            // current ActionList.
            _musicProviderCommand = new CommandActionCellViewModel(
                FeatureResources.MusicSettingsPageStreamingService.SafeFormat(providerSubTitle),
                new GuardedRelayCommand(NavigateToMusicProviders),
                ImageType.action_disclosure_indicator_24,
                ImageType.header_music);
            musicActionList.Add(_musicProviderCommand);

            var tidalStatus = "TIDAL";
            var tidalSettingsAction = new CommandActionCellViewModel(tidalStatus, new GuardedRelayCommand(NavigateToTidal), ImageType.action_disclosure_indicator_24, ImageType.service_tidal);

            // When not signed in, no subtitle is set and the row shows only its title.
            if (_isSignedInToTidal)
            {
                tidalSettingsAction.SubTitle = FeatureResources.GeneralSignedIn;
            }

            musicActionList.Add(tidalSettingsAction);

            var deezerStatus = FeatureResources.SettingsButtonDeezer;
            var deezerSettingsAction = new CommandActionCellViewModel(deezerStatus, new GuardedRelayCommand(NavigateToDeezerWelcome), ImageType.action_disclosure_indicator_24, ImageType.service_deezer);

            if (IsSignedInToDeezer)
            {
                deezerSettingsAction.SubTitle = FeatureResources.GeneralSignedIn;
            }

            musicActionList.Add(deezerSettingsAction);

            var spotifyStatus = FeatureResources.SettingsButtonSpotify;
            var spotifySettingsAction = new CommandActionCellViewModel(spotifyStatus, new GuardedRelayCommand(NavigateToSpotify), ImageType.action_disclosure_indicator_24, ImageType.service_spotify);
            musicActionList.Add(spotifySettingsAction);

            var homeMediaSettingsAction = new CommandActionCellViewModel("HomeMedia", new GuardedRelayCommand(NavigateToHomeMediaOverview), ImageType.action_disclosure_indicator_24, ImageType.header_media_server);
            musicActionList.Add(homeMediaSettingsAction);

            // The iOS-only Controls row is added last, so on iOS it appears below HomeMedia.
            AddIOSSpecificActions(musicActionList);

            // A new collection replaces the old one on each call instead of being cleared and
            // refilled.
            ActionList = musicActionList;
        }

        private void AddIOSSpecificActions(ObservableCollection<ActionCellBaseViewModel> actionList)
        {
            if (IsiOSPlatform)
            {
                // This row is created without a second icon, unlike the provider rows.
                var controlsSettingsAction = new CommandActionCellViewModel(FeatureResources.SettingsButtonControls, new GuardedRelayCommand(NavigateToControls), ImageType.action_disclosure_indicator_24);
                actionList.Add(controlsSettingsAction);
            }
        }

        private void NavigateToDeezerWelcome()
        {
            _appServices.Navigation.NavigateToDeezerWelcome();
        }

        private void NavigateToSpotify()
        {
            _appServices.Navigation.NavigateToSpotifyWelcome();
        }

        private void NavigateToHomeMediaOverview()
        {
            _appServices.Navigation.NavigateToHomeMediaServerList();
        }

        private void NavigateToControls()
        {
            _appServices.Navigation.NavigateToControls();
        }

        /// <summary>
        /// The target is chosen when the row is tapped, using the flag from the last load, so
        /// before any load finishes it always opens the welcome page.
        /// </summary>
        private void NavigateToTidal()
        {
            if (_isSignedInToTidal)
            {
                _appServices.Navigation.Media.NavigateToTidalAccount();
            }
            else
            {
                _appServices.Navigation.Media.NavigateToTidalWelcome();
            }
        }

        private void NavigateToMusicProviders()
        {
            _appServices.Navigation.Media.NavigateToSelectMusicProvider();
        }
    }
}
