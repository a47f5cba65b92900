/*
 * Builds the grouped list shown on a music page of DLNA media servers, combining servers saved on
 * the account with servers found by a local network discovery run. On load it fetches the account
 * servers, wraps each in a view model, subscribes to server-manager, discovery-manager and
 * per-server reachability events, and builds the list; unload removes those subscriptions again.
 * The footer button starts a 30-second discovery, but only on Wi-Fi and only when no run is
 * active. Discovery events add or remove entries by Udn while IsDiscovering is true. Each change
 * ends in UpdateItemsSource, which rebuilds GroupedList from scratch.
 */
using System.Collections.Specialized;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.ViewModels.Headers;
using OneApp.Logging;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Dlna.Models.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Media.HomeMedia;
using OneApp.Controls.Common;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;

namespace OneApp.PageModels.Music.HomeMedia
{
    public class HomeMediaViewModel : ListArchetypeViewModel
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(HomeMediaViewModel));

        private readonly INotificationManager _notificationManager;
        private readonly IDlnaServerManager _dlnaServerManager;
        private readonly IDlnaDiscoveryManager _dlnaDiscoveryManager;
        private readonly INetworkService _networkService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Holds the servers found in the current run. Its current instance is also the lock object
        /// for discovery updates, and OnDerivedLoadAsync replaces that instance on each load.
        /// </summary>
        private DispatchedObservableCollection<DlnaServerDiscoveredViewModel> _discoveredDlnaServers;
        private DispatchedObservableCollection<DlnaServerViewModel> _dlnaServers;
        private bool _hasDiscoveredDlnaServers;
        private bool _hasDlnaServersOnAccount;
        private bool _isDiscovering;
        /// <summary>
        /// Only ever set to true here, when a discovery run starts.
        /// </summary>
        private bool _isEmptyViewIgnored;
        /// <summary>
        /// Counts servers added during the current run, not servers currently listed. It is reset
        /// on load, unload and each new run, and read when a run ends: zero shows the nothing-found
        /// text.
        /// </summary>
        private int _serversFoundInDiscoveryRun = 0;

        /// <summary>
        /// Passed to StartDiscoveryAsync as a TimeSpan of 30 seconds.
        /// </summary>
        private const int DiscoveryTimeOutSeconds = 30;

        public HomeMediaViewModel(
            IDlnaServerManager dlnaServerManager, 
            IDlnaDiscoveryManager dlnaDiscoveryManager,
            IDialogService dialogService,
            INetworkService networkService,
            INotificationManager notificationManager)
        {
            // nameof yields the literal text "HomeMedia".
            PageTitle = nameof(HomeMedia);
            ListArchetypeType = ListArchetypeTypesEnum.StandardList;

            // Each dependency goes through ThrowIfParameterIsNull with its parameter name before
            // it is stored.
            _notificationManager = notificationManager.ThrowIfParameterIsNull(nameof(notificationManager));
            _dlnaServerManager = dlnaServerManager.ThrowIfParameterIsNull(nameof(dlnaServerManager));
            _dlnaDiscoveryManager = dlnaDiscoveryManager.ThrowIfParameterIsNull(nameof(dlnaDiscoveryManager));
            _networkService = networkService.ThrowIfParameterIsNull(nameof(networkService));
            _dialogService = dialogService.ThrowIfParameterIsNull(nameof(dialogService));

            // Shared by the footer hero button. TryStartDiscovery is async void, so the command
            // returns before the Wi-Fi check finishes.
            StartDiscoveryCommand = new Command(TryStartDiscovery);

            // Starts hidden and idle; UpdateStatesOnIsDiscoveringChanged drives both flags from
            // IsDiscovering.
            ScanningSpinnerViewModel = new LoadingSpinnerWithDescriptionViewModel
            {
                IsVisible = false,
                IsLoading = false,
                Description = FeatureResources.ProductsLabelScanning
            };

            // Stays hidden until a discovery run ends with _serversFoundInDiscoveryRun at zero.
            NothingFoundTextViewModel = new InformationTextViewModel(
                Core.Models.Images.ImageType.InformationSadImage,
                FeatureResources.DlnaServersInfoControlNothingFound)
            {
                IsVisible = false
            };

            // Bottom Sticky Button
            FooterViewModel.IsStatic = true;
            // UpdateStatesOnIsDiscoveringChanged disables this button while a run is active, so it
            // cannot start overlapping runs.
            FooterViewModel.UseHeroButton(
                FeatureResources.GeneralAddNew,
                StartDiscoveryCommand);
        }

        public Command StartDiscoveryCommand { get; }
        public string DiscoveryMenuItemAccessibilityId => "ProductsStartDiscoveryId";

        public DispatchedObservableCollection<DlnaServerViewModel> DlnaServers
        {
            get => _dlnaServers;
            private set => Set(ref _dlnaServers, value);
        }

        public DispatchedObservableCollection<DlnaServerDiscoveredViewModel> DiscoveredDlnaServers
        {
            get => _discoveredDlnaServers;
            private set => Set(ref _discoveredDlnaServers, value);
        }

        public bool HasDiscoveredDlnaServers
        {
            get => _hasDiscoveredDlnaServers;
            private set => Set(ref _hasDiscoveredDlnaServers, value);
        }

        public bool HasDlnaServersOnAccount
        {
            get => _hasDlnaServersOnAccount;
            private set => Set(ref _hasDlnaServersOnAccount, value);
        }

        public bool IsDiscovering
        {
            get => _isDiscovering;

            private set
            {
                Set(ref _isDiscovering, value);
                // Runs on every assignment, whatever Set returns, so the spinner and footer button
                // are re-synced even when the value is unchanged.
                UpdateStatesOnIsDiscoveringChanged();
            }
        }

        public bool IsEmptyViewIgnored
        {
            get => _isEmptyViewIgnored;

            private set => Set(ref _isEmptyViewIgnored, value);
        }

        public LoadingSpinnerWithDescriptionViewModel ScanningSpinnerViewModel { get; }

        public InformationTextViewModel NothingFoundTextViewModel { get; }

        /// <summary>
        /// Unload only unsubscribes, so a run keeps going until the page is finalized and discovery
        /// is stopped here.
        /// </summary>
        protected override async Task OnPageFinalizedAsync()
        {
            await _dlnaDiscoveryManager.StopDiscoveryAsync();
        }

        /// <summary>
        /// Mirrors the subscriptions made in OnDerivedLoadAsync. It must detach from the same
        /// DlnaServers instance that was attached, because the next load replaces the collection.
        /// </summary>
        protected override Task OnDerivedUnloadAsync()
        {
            _dlnaServerManager.DlnaServersUpdated -= OnDlnaServersUpdated;
            _dlnaDiscoveryManager.DlnaServerDiscovered -= OnDlnaServerDiscovered;
            _dlnaDiscoveryManager.DlnaServerRemoved -= OnDlnaServerRemoved;
            _dlnaDiscoveryManager.IsDiscoveringChanged -= OnDiscoveryStateChanged;

            NothingFoundTextViewModel.IsVisible = false;
            _serversFoundInDiscoveryRun = 0;

            // Reachability handlers are removed from the current items before the collection
            // handler is detached, so no item keeps a subscription into this page.
            UnRegisterServersReachabilityChanged(DlnaServers);

            DlnaServers.CollectionChanged -= DlnaServersCollectionChanged;

            return base.OnDerivedUnloadAsync();
        }

        protected override async Task OnDerivedLoadAsync()
        {
            try
            {
                // If the fetch throws, the catch logs the error and falls back to an empty
                // collection. The rest of the load then still subscribes and builds the list.
                var serversOnAccount = await _dlnaServerManager.GetAllServersAsync();
                DlnaServers = new DispatchedObservableCollection<DlnaServerViewModel>(
                    serversOnAccount.Select(x => new DlnaServerViewModel(
                        _dlnaServerManager,
                        _notificationManager,
                        x)));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Error during load of account DLNA servers: {ex}");
                DlnaServers = new DispatchedObservableCollection<DlnaServerViewModel>();
            }

            // A fresh collection is seeded from the manager's current results, so servers found
            // before the page loaded still appear.
            DiscoveredDlnaServers = new DispatchedObservableCollection<DlnaServerDiscoveredViewModel>();
            UpdateDiscoveredDlnaServers();
            // Subscriptions are added only after both collections exist, because each handler
            // dereferences them.
            _dlnaServerManager.DlnaServersUpdated += OnDlnaServersUpdated;
            _dlnaDiscoveryManager.DlnaServerDiscovered += OnDlnaServerDiscovered;
            _dlnaDiscoveryManager.DlnaServerRemoved += OnDlnaServerRemoved;
            _dlnaDiscoveryManager.IsDiscoveringChanged += OnDiscoveryStateChanged;
            HasDlnaServersOnAccount = DlnaServers.Any();
            HasDiscoveredDlnaServers = DiscoveredDlnaServers.Any();
            _serversFoundInDiscoveryRun = 0;
            // Picks up a run that is already in progress, which also sets the spinner and button
            // state through the IsDiscovering setter.
            UpdateIsDiscovering();

            // Each account server's reachability change rebuilds the list, so a server moves
            // between the reachable and offline groups.
            RegisterServersReachabilityChanged(DlnaServers);
            DlnaServers.CollectionChanged += DlnaServersCollectionChanged;

            UpdateItemsSource();

            await base.OnDerivedLoadAsync();
        }

        /// <summary>
        /// Keeps reachability subscriptions in step with DlnaServers. Only Add, Remove and Replace
        /// are handled: new items are subscribed and old items unsubscribed. Other actions fall
        /// through with no change.
        /// </summary>
        private void DlnaServersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    if (e.NewItems != null)
                    {
                        RegisterServersReachabilityChanged(e.NewItems.Cast<DlnaServerViewModel>());
                    }
                    if (e.OldItems != null)
                    {
                        UnRegisterServersReachabilityChanged(e.OldItems.Cast<DlnaServerViewModel>());
                    }
                    break;
            }
        }

        /// <summary>
        /// Does not track which server changed; the whole grouped list is rebuilt and each server
        /// is regrouped by its IsReachable value.
        /// </summary>
        private void DlnaServerReachabilityChanged(object sender, EventArgs e)
        {
            UpdateItemsSource();
        }

        private void RegisterServersReachabilityChanged(IEnumerable<DlnaServerViewModel> servers)
        {
            if (servers != null)
            {
                foreach (var server in servers)
                {
                    server.DlnaServer.ReachabilityChanged += DlnaServerReachabilityChanged;
                }
            }
        }

        private void UnRegisterServersReachabilityChanged(IEnumerable<DlnaServerViewModel> servers)
        {
            if (servers != null)
            {
                foreach (var server in servers)
                {
                    server.DlnaServer.ReachabilityChanged -= DlnaServerReachabilityChanged;
                }
            }
        }

        private void UpdateIsDiscovering()
        {
            IsDiscovering = _dlnaDiscoveryManager.IsDiscovering;
        }

        /// <summary>
        /// The Wi-Fi check runs first and may show a dialog; only then is the manager's own
        /// IsDiscovering flag checked. The manager's results are cleared before the local state is
        /// reset, so entries from an earlier run cannot reappear through
        /// UpdateDiscoveredDlnaServers.
        /// </summary>
        private async void TryStartDiscovery()
        {
            if (await CanDiscoverDlnaServersAsync() && !_dlnaDiscoveryManager.IsDiscovering)
            {
                _dlnaDiscoveryManager.Clear();
                ResetStatesForNewDiscovery();

                // StartDiscoveryAsync is called immediately. RunNonBlocking receives its task
                // together with a callback that logs any error, and the method returns without
                // awaiting the run.
                BackgroundTask.RunNonBlocking(
                    _dlnaDiscoveryManager.StartDiscoveryAsync(TimeSpan.FromSeconds(DiscoveryTimeOutSeconds)),
                    ex => _logger.Error(ex, $"An error occurred during DLNA server discovery: {ex}"));
            }
        }

        /// <summary>
        /// Only Wi-Fi is checked. When it is off, the message dialog is awaited before false is
        /// returned, so the caller's start waits for the dialog.
        /// </summary>
        private async Task<bool> CanDiscoverDlnaServersAsync()
        {
            if (!_networkService.OnWifi)
            {
                await _dialogService.ShowMessageAsync(FeatureResources.NotificationNetworkServiceNoWifi);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Example: IsDiscovering true shows an animated spinner and disables the hero button;
        /// false hides the spinner and re-enables the button.
        /// </summary>
        private void UpdateStatesOnIsDiscoveringChanged()
        {
            ScanningSpinnerViewModel.IsVisible = IsDiscovering;
            ScanningSpinnerViewModel.IsLoading = IsDiscovering;
            FooterViewModel.Hero.IsEnabled = !IsDiscovering;
        }

        /// <summary>
        /// Marshalled to the main thread because it clears a bound collection and replaces
        /// GroupedList.
        /// </summary>
        private void ResetStatesForNewDiscovery()
        {
            UiContext.InvokeOnMainThread(() =>
            {
                DiscoveredDlnaServers.Clear();
                HasDiscoveredDlnaServers = false;
                NothingFoundTextViewModel.IsVisible = false;
                IsEmptyViewIgnored = true;
                _serversFoundInDiscoveryRun = 0;
                UpdateItemsSource();
            });
        }

        /// <summary>
        /// When a run ends, HasDiscoveredDlnaServers is recomputed from the list. Nothing-found
        /// depends on the run counter instead. Example: one server found and later removed leaves
        /// the list empty, but the counter is 1, so the text stays hidden.
        /// </summary>
        private void OnDiscoveryStateChanged(object sender, EventArgs e)
        {
            IsDiscovering = _dlnaDiscoveryManager.IsDiscovering;

            if (!IsDiscovering)
            {
                HasDiscoveredDlnaServers = DiscoveredDlnaServers.Any();
                NothingFoundTextViewModel.IsVisible = _serversFoundInDiscoveryRun == 0;
            }
        }

        /// <summary>
        /// Runs on the main thread. It builds new view models for every server in KnownDlnaServers
        /// and weaves them into the existing DlnaServers using DlnaServerViewModel.Comparison. Any
        /// Add, Remove or Replace notifications this raises reach DlnaServersCollectionChanged,
        /// which keeps the reachability subscriptions current. The discovered list is then
        /// re-synced as well.
        /// </summary>
        private void OnDlnaServersUpdated(object sender, EventArgs eventArgs)
        {
            UiContext.InvokeOnMainThread(() =>
            {
                var serversOnAccount = _dlnaServerManager.KnownDlnaServers;

                DlnaServers.Weave(
                    serversOnAccount.Select(x => new DlnaServerViewModel(
                        _dlnaServerManager,
                        _notificationManager,
                        x)),
                    DlnaServerViewModel.Comparison);

                HasDlnaServersOnAccount = DlnaServers.Any();

                UpdateItemsSource();
                UpdateDiscoveredDlnaServers();
            });
        }

        /// <summary>
        /// Events arriving outside a run are dropped. The Udn duplicate check runs under the lock
        /// on the calling thread, while the add itself is queued to the main thread.
        /// </summary>
        private void OnDlnaServerDiscovered(object sender, DlnaServer dlnaServer)
        {
            if (!IsDiscovering)
            {
                return;
            }

            lock (DiscoveredDlnaServers)
            {
                // Example: a server announced twice with the same Udn after its first entry was
                // added returns here, so it is listed and counted once.
                if (DiscoveredDlnaServers.Any(server => server.DlnaServer.Udn == dlnaServer.Udn))
                {
                    return;
                }

                UiContext.InvokeOnMainThread(() =>
                {
                    _logger.Info($"New DLNA server added to discover list {dlnaServer.FriendlyName}");

                    var dlnaServerVM = new DlnaServerDiscoveredViewModel(
                        _dlnaServerManager,
                        _notificationManager,
                        dlnaServer);

                    DiscoveredDlnaServers.Add(dlnaServerVM);
                    HasDiscoveredDlnaServers = true;
                    // Counted per add; OnDlnaServerRemoved never decrements this.
                    _serversFoundInDiscoveryRun++;
                    UpdateItemsSource();
                });
            }
        }

        /// <summary>
        /// Removals are honoured only during a run. The entry is matched by Udn, skipping null
        /// entries or entries without a server, and HasDiscoveredDlnaServers drops to false once
        /// the list is empty.
        /// </summary>
        private void OnDlnaServerRemoved(object sender, DlnaServer dlnaServer)
        {
            if (!IsDiscovering)
            {
                return;
            }

            UiContext.InvokeOnMainThread(() =>
            {
                lock (DiscoveredDlnaServers)
                {
                    var existing = DiscoveredDlnaServers.FirstOrDefault(x => x?.DlnaServer != null && x.DlnaServer.Udn == dlnaServer.Udn);

                    if (existing != null)
                    {
                        DiscoveredDlnaServers.RemoveOnUI(existing);
                        UpdateItemsSource();
                    }
                }

                if (!DiscoveredDlnaServers.Any())
                {
                    HasDiscoveredDlnaServers = false;
                }
            });
        }

        /// <summary>
        /// Re-syncs the displayed discovered list with the manager's DiscoveredDlnaServers,
        /// building a new view model for each server and weaving them in with
        /// DlnaServerDiscoveredViewModel.Comparison under the collection lock. The flag and grouped
        /// list are then refreshed.
        /// </summary>
        private void UpdateDiscoveredDlnaServers()
        {
            lock (DiscoveredDlnaServers)
            {
                var discoveredServersVM = _dlnaDiscoveryManager.DiscoveredDlnaServers
                    .Select(server => new DlnaServerDiscoveredViewModel(
                        _dlnaServerManager,
                        _notificationManager,
                        server))
                    .ToList();

                DiscoveredDlnaServers.Weave(
                    discoveredServersVM,
                    DlnaServerDiscoveredViewModel.Comparison,
                    false);

                HasDiscoveredDlnaServers = DiscoveredDlnaServers.Any();
                UpdateItemsSource();
            }
        }

        /// <summary>
        /// Account servers use the renderer image and discovered servers use the media-server
        /// image. Both overloads show ManufacturerName as the title and FriendlyName as the
        /// subtitle. The Select calls in UpdateItemsSource pick the overload from the element type.
        /// </summary>
        private CommandActionCellViewModel CreateCommandAction(DlnaServerViewModel dlnaServerVM)
        {
            return new CommandActionCellViewModel(
                dlnaServerVM.DlnaServer.ManufacturerName,
                dlnaServerVM.AccountCommmand,
                Core.Models.Images.ImageType.ControllerFeatureMusicMediaDlnaRenderer,
                Core.Models.Images.ImageType.InformationSadImage)
            { SubTitle = dlnaServerVM.DlnaServer.FriendlyName };
        }

        private CommandActionCellViewModel CreateCommandAction(DlnaServerDiscoveredViewModel dlnaServerDiscoveredVM)
        {
            return new CommandActionCellViewModel(
                dlnaServerDiscoveredVM.DlnaServer.ManufacturerName,
                dlnaServerDiscoveredVM.AccountCommmand,
                Core.Models.Images.ImageType.ControllerFeatureMusicMediaDlnaMediaServer,
                Core.Models.Images.ImageType.InformationSadImage)
            { SubTitle = dlnaServerDiscoveredVM.DlnaServer.FriendlyName };
        }

        /// <summary>
        /// Builds a new collection on every call, so no group is updated in place. Groups go in
        /// this order: discovered, reachable, offline, and empty groups are left out. Example: one
        /// discovered server, two reachable account servers and no offline ones give two groups.
        /// </summary>
        private void UpdateItemsSource()
        {
            var list = new GroupListObservableCollection<ActionCellBaseViewModel>();

            var recentItemsVM = DiscoveredDlnaServers
                .Select(CreateCommandAction)
                .ToList();

            var discoveredGroupVM = new GroupedActionCellsViewModel(
                FeatureResources.DlnaServersDiscoveredServers,
                recentItemsVM);
            if (recentItemsVM.Any())
            {
                list.Add(discoveredGroupVM);
            }

            // The account servers are split on IsReachable, so each one lands in exactly one of
            // the reachable or offline groups.
            var reachableItemsVM = DlnaServers
                .Where(s => s.DlnaServer.IsReachable)
                .Select(CreateCommandAction)
                .ToList();

            var reachableServersGroupVM = new GroupedActionCellsViewModel(
                FeatureResources.DlnaServersLabelHeader,
                reachableItemsVM);
            if (reachableItemsVM.Any())
            {
                list.Add(reachableServersGroupVM);
            }

            var unreachableItemsVM = DlnaServers
                .Where(s => !s.DlnaServer.IsReachable)
                .Select(CreateCommandAction)
                .ToList();

            var unreachableServersGroupVM = new GroupedActionCellsViewModel(
                FeatureResources.GeneralOffline,
                unreachableItemsVM);
            if (unreachableItemsVM.Any())
            {
                list.Add(unreachableServersGroupVM);
            }

            // Replaces the whole grouped list in one assignment for the base list view.
            GroupedList = list;
        }
    }
}
