/*
 * Source picker for the remote screen. The TV and music buttons open a hero list sheet of the
 * matching sources held by a player sources controller, and the chosen entry is applied to the
 * selected product. The controller is built for the product selected at construction. A
 * subscription to that product's source list, observed on the UI context, asks the controller to
 * reload its sources on each change, and stream errors are logged and shown as an error
 * notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Source;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Player.Controller;

namespace OneApp.ViewModels.ProductControl.Remote
{
    public class RemoteSourcesControlViewModel : ControlViewModelBase
    {
        private readonly IAppManagers _appManagers;
        private readonly ISheetManager _sheetManager;
        private readonly IFeatureFlagManager _featureFlagManager;
        private readonly IList<IDisposable> _subscriptionDisposables = new List<IDisposable>();
        /// <summary>
        /// Bound to the product selected when this view model is created; later product changes are
        /// not passed to it.
        /// </summary>
        private readonly PlayerSourcesController _playerSourcesController;

        public RemoteSourcesControlViewModel(IAppManagers appManagers, ISheetManager sheetManager, IFeatureFlagManager featureFlagManager)
            : base()
        {
            _appManagers = appManagers;
            _sheetManager = sheetManager;
            _featureFlagManager = featureFlagManager;
            _playerSourcesController = new PlayerSourcesController(_appManagers.ProductManager.SelectedProduct, _featureFlagManager);

            // With no selected product the null-conditional yields null, so a null entry is stored
            // and no source updates or errors arrive.
            _subscriptionDisposables.Add(_appManagers.ProductManager.SelectedProduct?.Sources.SourceListObservable.ObserveOn(UiContext.MainContext).Subscribe(HandleAvailableSourcesChanged, OnError));

            OpenTVSources = new GuardedRelayCommand(async () => await ShowTvSourcesSheetAsync());
            OpenMusicSources = new GuardedRelayCommand(async () => await ShowMusicSourcesSheetAsync());
        }

        public GuardedRelayCommand OpenTVSources { get; }

        public GuardedRelayCommand OpenMusicSources { get; }

        private Task ShowTvSourcesSheetAsync()
        {
            // The controller's list is copied into a new collection when the sheet opens, so the
            // sheet shows the sources as they were at that moment.
            var options = new List<SelectableCellGroupViewModel>
            {
                new SelectableCellGroupViewModel(new ObservableCollection<SelectableCellViewModelBase>(_playerSourcesController.TVSources), FeatureResources.RemoteListOptionTv)
            };

            return ShowSourcesSheetAsync(options);
        }

        private Task ShowMusicSourcesSheetAsync()
        {
            var options = new List<SelectableCellGroupViewModel>
            {
                 new SelectableCellGroupViewModel(new ObservableCollection<SelectableCellViewModelBase>(_playerSourcesController.RemoteMusicSources), FeatureResources.RemoteListOptionMusic)
            };

            return ShowSourcesSheetAsync(options);
        }

        private async Task ShowSourcesSheetAsync(List<SelectableCellGroupViewModel> options)
        {
            var hlsModel = new HeroListSheetModel(FeatureResources.RemoteControlLabelSource, cellGroups: options);
            SelectableCellViewModel selectedItemInHls = await _sheetManager.DisplayHeroListSheetAsync(hlsModel, null);

            // Null means no entry was chosen and nothing is sent. An entry carrying a Source
            // object is set directly, and one carrying a string is set by id with false as the
            // second argument; any other type is ignored.
            if (selectedItemInHls is not null)
            {
                if (selectedItemInHls.IdentificationObject is Source source)
                {
                    // Looks up the selected product again at the time of the choice rather than
                    // using the controller's product.
                    await _appManagers.ProductManager.SelectedProduct.Sources.SetSourceAsync(source);
                }
                else if (selectedItemInHls.IdentificationObject is string sourceID)
                {
                    await _appManagers.ProductManager.SelectedProduct.Sources.SetSourceAsync(sourceID, false);
                }
            }
        }

        /// <summary>
        /// The emitted list itself is not used; the controller's SetSourcesAsync takes no
        /// arguments.
        /// </summary>
        private async void HandleAvailableSourcesChanged(Observation<List<Source>> availableSourcesObservation)
        {
            await _playerSourcesController.SetSourcesAsync();
        }

        private void OnError(Exception ex)
        {
            _logger.Error(ex, $"Error while retrieving source information for {_appManagers.ProductManager.SelectedProduct?.FriendlyName}");
            var message = new NotificationMessage(FeatureResources.SourceErrorUnabkeToGetMessage, NotificationType.Error);
            _appManagers.NotificationManager.ShowNotification(message);
        }

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RemoteSourcesControlViewModel));
    }
}
