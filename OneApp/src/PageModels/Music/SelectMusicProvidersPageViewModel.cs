/*
 * Lets the user pick TIDAL or Deezer as the music provider from a radio list that starts checked
 * according to the manager's current provider. The selection handler is attached on load and
 * detached on unload. When it fires, the id is mapped to a provider and saved. A switch to TIDAL
 * also publishes an analytics message and lets the subscription helper show or hide the snackbar,
 * depending on whether TIDAL is authenticated.
 */
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Media.Audio;
using OneApp.Core.Models.Product.Media.Devices;
using OneApp.Helpers.Music;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Models.Messages;

namespace OneApp.PageModels.Music
{
    public class SelectMusicProvidersPageViewModel : ListArchetypeViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SelectMusicProvidersPageViewModel));
        /// <summary>
        /// TidalRadioId is used both as the row id and as its display text, while the Deezer row
        /// has a separate title.
        /// </summary>
        private const string TidalRadioId = "TIDAL";
        private const string DeezerRadioId = "deezer";

        private readonly ITinyMessengerHub _tinyMessengerHub;
        private readonly IAppManagers _appManagers;
        private readonly INewMusicManager _musicManager;
        private readonly SubscriptionNotificationHelper _subscriptionNotificationHelper;

        public SelectMusicProvidersPageViewModel(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager, IBrowserService browser, ITinyMessengerHub tinyMessengerHub)
        {
            _appManagers = appManagers;
            _musicManager = musicManager;
            _tinyMessengerHub = tinyMessengerHub;
            NotificationVM = new AppSnackbarViewModel(string.Empty, true);
            NotificationVM.IsVisible = false;
            _subscriptionNotificationHelper = new SubscriptionNotificationHelper(appServices, _musicManager, browser, NotificationVM);

            PageTitle = Strings.FeatureResources.SelectMusicProvidersPageTitle;
            ListArchetypeType = ListArchetypeTypesEnum.Radio;

            // At most one row starts checked; if the current provider is neither TIDAL nor Deezer,
            // both start unchecked.
            RadioList = new RadioGroupViewModel
            {
                new CheckMarkRadioActionCellViewModel(TidalRadioId, TidalRadioId, _musicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal, ImageType.service_tidal),
                new CheckMarkRadioActionCellViewModel(DeezerRadioId, "Deezer", _musicManager.SelectedMusicProvider == MusicProviderTypesEnum.Deezer, ImageType.service_deezer),
            };
        }

        public AppSnackbarViewModel NotificationVM { get; set; }

        protected override Task OnDerivedLoadAsync()
        {
            // Subscribing on load and removing the handler on unload keeps repeated visits from
            // adding duplicate handlers.
            RadioList.RadioSelectionHasChanged += IsItemCheckedChanged;
            return base.OnDerivedLoadAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            RadioList.RadioSelectionHasChanged -= IsItemCheckedChanged;
            return base.OnDerivedUnloadAsync();
        }

        private async void IsItemCheckedChanged(object sender, string id)
        {
            // The lookup only confirms that the id belongs to a row: "deezer" maps to Deezer,
            // while an id not in the list yields null and so None.
            var checkedId = RadioList.FirstOrDefault(x => x.Id == id)?.Id;
            var selectedMusicProvider = checkedId switch
            {
                TidalRadioId => MusicProviderTypesEnum.Tidal,
                DeezerRadioId => MusicProviderTypesEnum.Deezer,
                _ => MusicProviderTypesEnum.None
            };

            // For None nothing is saved and the snackbar is left as it was, but the switch is
            // still logged below.
            if (selectedMusicProvider != MusicProviderTypesEnum.None)
            {
                // The snackbar is hidden before every switch, so choosing Deezer leaves it hidden,
                // and only the TIDAL path can show it again.
                NotificationVM.IsVisible = false;
                await _musicManager.SetSelectedMusicProviderAsync(selectedMusicProvider);

                if (selectedMusicProvider == MusicProviderTypesEnum.Tidal)
                {
                    _tinyMessengerHub.Publish(TidalAnalyticsMessage.StreamingServiceSwitchedToTIDAL());
                    // Authentication is checked after the provider is saved, and its result alone
                    // decides the snackbar.
                    var isAuthenticated = await _musicManager.TidalMusicManager.TidalIdentity.IsAuthenticatedAsync();
                    _subscriptionNotificationHelper.ShowOrHideAppNotification(isAuthenticated);
                }
            }

            _logger.Info($"Selected music provider switched to {selectedMusicProvider}");
        }
    }
}
