/*
 * Runs the software update screen for one product. On init it resolves the product from the
 * navigation parameter, shows its name and installed version, and decides whether the
 * automatic-update switch is visible. On load it subscribes to connection changes and to the
 * background-update toggle, then runs the update check. Each check resets the screen to a spinner,
 * asks SoftwareUpdateInfoRetriever for update info and, when a new update exists, asks
 * SoftwareUpdateRequirementChecker whether the install button may be enabled. The refresh button
 * and toggle events re-run the same check, and installing tries a Zenith flow, a background patch
 * and a setup-initializer patch in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Application.SoftwareUpdate;
using OneApp.Application.SoftwareUpdate.UpdateChecking;
using OneApp.Cloud;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Software;
using OneApp.Helpers;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Helpers;
using OneApp.Utilities.Messaging.Analytics;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;

namespace OneApp.PageModels.Features.Products.Software;

public class CheckSoftwarePageModel : FixedArchetypeModel
{
    public const string ParameterKey = "ParameterKey";
    
    /// <summary>
    /// Delay handed to the throttler built in the constructor around SetAutomaticallyUpdate, so
    /// user switch changes reach the product through that throttler rather than directly.
    /// </summary>
    public const int ThrottlerTimerDelayInMs = 500;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CheckSoftwarePageModel));

    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;
    private readonly IProductSetupInitializer _setupInitializer;

    private readonly ICaseManager _caseManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly IDialogManager _dialogManager;
    private readonly SoftwareUpdateInfoRetriever _updateInfoRetriever;
    private readonly SoftwareUpdateRequirementChecker _updateChecker;
    private readonly ThrottlingExecutor<bool> _automaticallyUpdateThrottler;
    private readonly AutomaticallyUpdateExecutor _automaticallyUpdateExecutor;
    private readonly SyrotecBackgroundSWChecker _syrotecBackgroundOtaChecker;

    /// <summary>
    /// Backing field for HasNewSoftwareUpdateAvailable; the property setter also copies every value
    /// into VersionLabelVM.HasUpdate.
    /// </summary>
    private bool _hasNewSoftwareUpdateAvailable;
    
    public string DowngradeHint { get; } = "Insert target version to patch to";

    public CheckSoftwarePageModel(
        IAppServices appServices, 
        IAppManagers appManagers,
        IProductSetupInitializer setupInitializer,
        ISpeakerLinkGroupManager speakerLinkGroupManager,
        IRepository repository,
        ICaseManager caseManager,
        ITinyMessengerHub tinyMessengerHub,
        INetworkService networkService,
        IDialogManager dialogManager,
        Syrotec.Interfaces.IBackgroundSoftwareUpdateExecutor backgroundSoftwareUpdateExecutor)
    {
        _appServices = appServices;
        _appManagers = appManagers;
        _setupInitializer = setupInitializer;
        _caseManager = caseManager;
        _tinyMessengerHub = tinyMessengerHub;
        _dialogManager = dialogManager;
        _updateInfoRetriever = new(_appServices, repository, _appManagers.SessionManager);
        _updateChecker = new(networkService);
        _automaticallyUpdateExecutor = new(appServices, speakerLinkGroupManager);
        // Toggle path: AutomaticUpdateToggled passes the switch value to ChangeValue, and the
        // throttler later calls SetAutomaticallyUpdate, which forwards it to
        // _automaticallyUpdateExecutor.
        _automaticallyUpdateThrottler = new(SetAutomaticallyUpdate, ThrottlerTimerDelayInMs);

        PageTitle = FeatureResources.SoftwareUpdate;
        RightNavigationItems = [
            new(FontImageEnum.refresh, new GuardedRelayCommand(RefreshData))
        ];

        ProductNameVM = new LabelViewModel(true);
        VersionLabelVM = new VersionLabelViewModel();
        RequirementsNotificationVM = new HeroDialogViewModel() {IsVisible = false};
        ReleaseNotesVM = new LabelViewModel(true);
        AutomaticUpdateActionVM = new(FeatureResources.SoftwareAutomaticUpdates, false) {ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(AutomaticUpdateToggled)};
        // The lambda reads Product when the command runs, not when it is built, so it depends on
        // OnViewInitializedAsync having set Product.
        EarlierReleasesActionVM = new(FeatureResources.SoftwareEarlierReleases, new GuardedRelayCommand(() => NavigateToEarlierReleases(Product.ProductInfo.JabberId)), ImageType.WriteOnly);
        // The spinner starts visible with the checking text, so the page shows a checking state
        // before LoadSoftwareUpdateInformationAsync first runs.
        LoadingVM = new LoadingSpinnerWithDescriptionViewModel()
        {
            IsVisible = true,
            Description = FeatureResources.GeneralCheckingForUpdates
        };

        // BackgroundUpdatesEnabledVM forwards to this checker's view model, so the switch and
        // CanProductPerformAnyUpdateAsync both read state owned by it.
        _syrotecBackgroundOtaChecker = new(backgroundSoftwareUpdateExecutor, appServices.Storage);
    }

    public override bool UseBigTitle => true;


    /// <summary>
    /// A null Product yields false instead of throwing.
    /// </summary>
    public bool SupportsBackgroundUpdates => Product?.ProductInfo.SupportsBackgroundUpdates() == true;

    public LabelViewModel ProductNameVM { get; }

    public LoadingSpinnerWithDescriptionViewModel LoadingVM { get; }

    public VersionLabelViewModel VersionLabelVM { get; }

    public HeroDialogViewModel RequirementsNotificationVM { get; }

    public LabelViewModel ReleaseNotesVM { get; }

    public SwitchActionCellViewModel AutomaticUpdateActionVM { get; }

    public SwitchWithDescriptionActionCellViewModel BackgroundUpdatesEnabledVM => _syrotecBackgroundOtaChecker.BackgroundUpdatesEnabledVM;

    public CommandActionCellViewModel EarlierReleasesActionVM { get; }

    public IProduct Product { get; private set; }

    public ProductImageType SoftwareProductImageType { get; private set; }

    public bool HasNewSoftwareUpdateAvailable
    {
        get => _hasNewSoftwareUpdateAvailable;
        set
        {
            // Because the label's HasUpdate follows every assignment, the reset to false in
            // RestartCheckingForUpdates also clears the label's update flag.
            Set(ref _hasNewSoftwareUpdateAvailable, value);
            VersionLabelVM.HasUpdate = _hasNewSoftwareUpdateAvailable;
        }
    }

    /// <summary>
    /// DH2 products get the Xbox-specific wording; any other type, or a null Product, gets the
    /// general wording.
    /// </summary>
    public string WiredWarningText => Product?.ProductType == ProductTypeFactory.AllProducts.DH2
        ? FeatureResources.SoftwareUpdateWiredXboxWarning
        : FeatureResources.SoftwareUpdateWiredWarning;

    /// <summary>
    /// A null Product counts as not portable, which selects the Wi-Fi requirement branch elsewhere.
    /// </summary>
    private bool IsPortableProduct => Product?.IsPortableProduct ?? false;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The IDictionary indexer throws KeyNotFoundException if ParameterKey is missing. An empty
        // or null id skips the lookup and leaves Product unchanged.
        string jabberId = parameters[ParameterKey];
        if (!string.IsNullOrEmpty(jabberId))
        {
            Product = _appManagers.ProductList.ResolveByJabberId(jabberId);
        }
        // Reached when the id was empty or ResolveByJabberId found nothing; the page cannot work
        // without a product.
        if (Product == null)
        {
            throw new ArgumentException("No product == no software view");
        }

        // Runs before OnDerivedLoadAsync attaches OnAutomaticUpdatesToggled to OnToggled.
        _syrotecBackgroundOtaChecker.UpdateToggleValueForProduct(Product);

        // For other products SoftwareProductImageType keeps its default value.
        if (Product.CheckIfProductIsEXType())
        {
            SoftwareProductImageType = ProductImageType.ExLogo;
        }

        ProductNameVM.Text = Product.ProductType.DisplayName;
        // Shows the installed version immediately, before any network lookup replaces it.
        VersionLabelVM.VersionAsText = _updateInfoRetriever.GetVersionAsDisplayText(Product.ProductInfo.ProductSoftwareVersion());
        
        // Portable products never show the switch. Other products show it when either
        // SupportsSoftwareUpdateFromApp or SupportsSoftwareUpdateAndForget is set, e.g. false and
        // true gives a visible switch.
        if (IsPortableProduct)
        {
            AutomaticUpdateActionVM.IsVisible = false;
        }
        else
        {
            AutomaticUpdateActionVM.IsVisible = Product.ProductType.Capabilities.SetupCapabilities.SupportsSoftwareUpdateFromApp || Product.ProductType.Capabilities.SetupCapabilities.SupportsSoftwareUpdateAndForget;
        }
        
        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // Added to SubscriptionDisposables so DisposeSubscriptions, on unload or after a lost
        // connection, ends the subscription.
        SubscriptionDisposables.Add(Product.ConnectionManager.ListenForConnectionChanges().GuardedSubscribe(OnPortableConnectivityStateChanged));

        // Attached here and detached in OnDerivedUnloadAsync, so each load/unload cycle adds and
        // removes exactly one handler.
        _syrotecBackgroundOtaChecker.OnToggled += OnAutomaticUpdatesToggled;

        await LoadSoftwareUpdateInformationAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        DisposeSubscriptions();

        _syrotecBackgroundOtaChecker.OnToggled -= OnAutomaticUpdatesToggled;

        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// async void so it can back the refresh command and the toggle event; callers cannot await it
    /// or observe its exceptions.
    /// </summary>
    private async void RefreshData()
    {
        await LoadSoftwareUpdateInformationAsync();
    }

    private async Task LoadSoftwareUpdateInformationAsync()
    {
        // Runs before the TV early return, so the background switch is adjusted even when the rest
        // of the check is skipped.
        PerformCombinedOtaChecks();

        // TVs without in-app update: hide the spinner, show the warning, hide both action cells
        // and return. RestartCheckingForUpdates and the network lookup are skipped.
        if (Product?.ProductType?.Capabilities.SetupCapabilities.TVsDoNotSupportSoftwareUpdateFromTheApp(Product.ProductType.ProductSoftware) == true)
        {
            LoadingVM.IsLoading = false;
            LoadingVM.IsVisible = false;
            RequirementsNotificationVM.Headline = FeatureResources.TvSoftwareUpdateWarning;
            RequirementsNotificationVM.IsVisible = true;
            AutomaticUpdateActionVM.IsVisible = false;
            EarlierReleasesActionVM.IsVisible = false;

            return;
        }

        RestartCheckingForUpdates();

        var hasRetrievedUpdateInfo = await TryRetrieveProductSoftwareUpdateInfoAsync();
        // The requirement check only runs when info was retrieved and an update exists. It enables
        // the install button, which TryRetrieveProductSoftwareUpdateInfoAsync added disabled.
        if (hasRetrievedUpdateInfo && HasNewSoftwareUpdateAvailable)
        {
            var canProductPerformAnyUpdate = await CanProductPerformAnyUpdateAsync();

            FooterViewModel.Hero.IsEnabled = canProductPerformAnyUpdate;
        }
    }

    private void PerformCombinedOtaChecks()
    {
        // Only Syrotec products whose background update reports SupportsCombinedOta go on; all
        // others leave the switch untouched.
        if (Product is not Syrotec.Interfaces.ISyrotecProduct syrotecProduct ||
            syrotecProduct.SyrotecBackgroundSoftwareUpdate is not { SupportsCombinedOta: true })
        {
            return;
        }
        
        var productSoftwareVersion = syrotecProduct.ProductInfo?.SoftwareVersion;
        
        var earbudVersion = syrotecProduct.SyrotecProductCaseManager.ProductCase.RalvinexCaseBleProduct?.SoftwareVersion;
        // Compares the version from the case's RalvinexCaseBleProduct with the product's version.
        // If they differ, for example when one is null and the other is not, the background switch
        // is turned off and disabled. Two nulls count as equal.
        if (earbudVersion != productSoftwareVersion)
        {
            BackgroundUpdatesEnabledVM.IsEnabled = false;
            BackgroundUpdatesEnabledVM.Value = false;
        }
    }

    /// <summary>
    /// async void connection handler. After a disconnect it waits two seconds so a brief drop that
    /// recovers does not close the page.
    /// </summary>
    private async void OnPortableConnectivityStateChanged(bool isConnected)
    {
        if (!isConnected)
        {
            await Task.Delay(TimeSpan.FromSeconds(2));

            // Reconnected within the grace period, so the page stays.
            if (Product?.IsReachable == true)
            {
                return;
            }

            // Dropping subscriptions first stops further connection events from starting a second
            // dialog while this one is shown.
            DisposeSubscriptions();

            // Logs the page type names of the current navigation stack joined with " > ".
            var navigationStack = Microsoft.Maui.Controls.Application.Current.MainPage.Navigation.NavigationStack.Select(page => page.GetType().Name).ToList();
            var navigationStackString = string.Join(" > ", navigationStack);
            _logger.Info("Product disconnected - CheckSoftwarePageModel, Navigation Stack: " + navigationStackString);

            var dialogVM = new HeroDialogViewModel(FeatureResources.GeneralLostConnectionToProduct, FeatureResources.GeneralLostConnectionToXXX.SafeFormat(Product?.FriendlyName));

            await _dialogManager
                .DisplayHeroNofiticationAsDialogAsync(dialogVM);

            // Navigation back waits until the dialog's TaskCompletionSource completes, not just
            // until the dialog is displayed.
            await dialogVM.TaskCompletionSource.Task;

            _appServices.Navigation.GoBack();
        }
    }

    /// <summary>
    /// Returns true only when update info was applied to the screen. It returns false for no
    /// network, failed retrieval, a Zenith-only update in progress and a pending reboot, and each
    /// case sets its own screen state.
    /// </summary>
    private async Task<bool> TryRetrieveProductSoftwareUpdateInfoAsync()
    {
        if (!_updateChecker.IsNetworkAvailable)
        {
            LoadingVM.IsVisible = false;
            RequirementsNotificationVM.Headline = FeatureResources.SoftwareUpdateRequirementNoNetworkAvailable;
            RequirementsNotificationVM.IsVisible = true;
            return false;
        }

        var appProductSoftwareResult = await _updateInfoRetriever.RetreiveProductSoftwareUpdateInfoAsync(Product);
        // != false treats a null UpdateInfo the same as FailedGettingSoftwareInfo being true.
        if (appProductSoftwareResult.UpdateInfo?.FailedGettingSoftwareInfo != false)
        {
            LoadingVM.IsVisible = false;
            RequirementsNotificationVM.Headline = FeatureResources.SoftwareUpdateMissingRequirementFailedGettingSoftwareInfo;
            RequirementsNotificationVM.IsVisible = true;
            return false;
        }

        // The spinner keeps loading and is not hidden; only its text changes.
        if (appProductSoftwareResult.UpdateInfo?.ZenithOnlyUpdateInProgress == true)
        {
            LoadingVM.Description = FeatureResources.UpdateInProgressLabel;

            return false;
        }

        // A pending reboot on a product not in a pair shows a Restart button. From 3.4 up (3.4.0
        // compares greater than 3.4) the pending update's version and notes are shown; below that,
        // e.g. 3.3, only the restart text is shown. Returning false skips the requirement check.
        if (appProductSoftwareResult.UpdateInfo?.IsPendingReboot == true && !Product.ProductInfo.IsInPair)
        {
            LoadingVM.IsLoading = false;
            FooterViewModel.UseHeroButton(FeatureResources.GeneralRestart, new RelayCommand(EnterRebootForDualSetup));

            if (Product.ProductInfo.ProductSoftwareVersion() >= new Version(3, 4))
            {
                LoadingVM.IsVisible = false;
                HasNewSoftwareUpdateAvailable = true;
                VersionLabelVM.VersionAsText = appProductSoftwareResult.DisplayVersionAsText;
                ReleaseNotesVM.Text = appProductSoftwareResult.ReleaseNotes ?? string.Empty;
            }
            else
            {
                LoadingVM.Description = string.Format(FeatureResources.RestartToAddUpdate, Product.ProductInfo.FriendlyName);
            }

            return false;
        }

        HasNewSoftwareUpdateAvailable = appProductSoftwareResult.HasEitherEarbudOrCaseSoftwareUpdate;
        VersionLabelVM.VersionAsText = appProductSoftwareResult.DisplayVersionAsText;
        ReleaseNotesVM.Text = appProductSoftwareResult.ReleaseNotes ?? string.Empty;

        // The switch is set from the retrieved info via SetValueWithoutInvokingChanges. User
        // toggles instead reach the product through AutomaticUpdateToggled and the throttler.
        var automaticallyUpdate = appProductSoftwareResult.UpdateInfo?.IsAutomatic == true;
        AutomaticUpdateActionVM.IsEnabled = true;
        AutomaticUpdateActionVM.SetValueWithoutInvokingChanges(automaticallyUpdate);

        if (appProductSoftwareResult.HasEitherEarbudOrCaseSoftwareUpdate)
        {
            LoadingVM.IsVisible = false;
            // Added disabled; LoadSoftwareUpdateInformationAsync enables it once the requirement
            // check passes. The 500 ms guard is passed to the command.
            FooterViewModel.UseHeroButton(FeatureResources.SoftwareInstallNow, new GuardedRelayCommand(TriggerPatch, TimeSpan.FromMilliseconds(500)), isEnabled: false);
        }
        else
        {
            // Up to date: the spinner stops animating but stays visible to carry the up-to-date
            // text.
            LoadingVM.IsLoading = false;
            LoadingVM.Description = FeatureResources.SoftwareUpToDate;
        }

        return true;
    }

    /// <summary>
    /// Portable products use the portable checker, which also receives the background switch's
    /// IsEnabled, possibly cleared by PerformCombinedOtaChecks. Other products use the Wi-Fi
    /// checker. Either way the notification is shown only when the requirement is not None.
    /// </summary>
    private async Task<bool> CanProductPerformAnyUpdateAsync()
    {
        var canPerformUpdate = false;
        if (IsPortableProduct)
        {
            var portableUpdateRequirement = await _updateChecker.PortableChecker.GetProductUpdateRequirementIfAnyAsync(Product, _caseManager, BackgroundUpdatesEnabledVM.IsEnabled);
            canPerformUpdate = portableUpdateRequirement == PortableSoftwareUnfullfilledRequirementsEnum.None;

            RequirementsNotificationVM.Headline = _updateChecker.PortableChecker.GetRequirementTextIfAny(portableUpdateRequirement);
            RequirementsNotificationVM.Description = _updateChecker.PortableChecker.GetRequirementDescriptionIfAny(Product, portableUpdateRequirement);
            RequirementsNotificationVM.IsVisible = !canPerformUpdate;
        }
        else
        {
            var wifiUpdateRequirement = await _updateChecker.WifiChecker.GetProductUpdateRequirementIfAnyAsync(Product);
            canPerformUpdate = wifiUpdateRequirement == WifiSoftwareUnfullfilledRequirementsEnum.None;

            RequirementsNotificationVM.Headline = _updateChecker.WifiChecker.GetRequirementTextIfAny(Product, wifiUpdateRequirement);
            RequirementsNotificationVM.Description = _updateChecker.WifiChecker.GetRequirementDescriptionIfAny(wifiUpdateRequirement);
            RequirementsNotificationVM.IsVisible = !canPerformUpdate;
        }

        return canPerformUpdate;
    }

    /// <summary>
    /// Clears everything a previous check may have set: notes, update flag, notification, switch
    /// enablement, displayed version and hero button. Without this, a refresh would keep stale
    /// results.
    /// </summary>
    private void RestartCheckingForUpdates()
    {
        LoadingVM.IsLoading = true;
        LoadingVM.IsVisible = true;
        LoadingVM.Description = FeatureResources.GeneralCheckingForUpdates;

        ReleaseNotesVM.Text = string.Empty;
        HasNewSoftwareUpdateAvailable = false;
        RequirementsNotificationVM.IsVisible = false;
        AutomaticUpdateActionVM.IsEnabled = false;
        VersionLabelVM.VersionAsText = _updateInfoRetriever.GetVersionAsDisplayText(Product.ProductInfo.ProductSoftwareVersion());

        FooterViewModel.RemoveHeroButton();
    }

    private void NavigateToEarlierReleases(string jabberId)
    {
        _appServices.Navigation.NavigateToEarlierReleases(Product.ProductInfo.JabberId);
    }

    /// <summary>
    /// Tries three install paths in order: Zenith, then background patch, then the
    /// setup-initializer flow. The first that applies returns.
    /// </summary>
    private async void TriggerPatch()
    {
        if (Product.ProductType.Capabilities.TypeCapabilities.SupportsZenith)
        {
            // Started without waiting; the page navigates to the Zenith update view immediately.
            TriggerPatchForZenith();

            _appServices.Navigation.NavigateToSetupZenithSoftwareUpdateView(Product.ProductInfo.JabberId);

            return;
        }

        if (_syrotecBackgroundOtaChecker.CanBackgroundPatchBeTriggered(Product))
        {
            var canPatch = await _syrotecBackgroundOtaChecker.TriggerPatchInBackgroundAsync(Product);
            _logger.Info($"Background patch triggered: {canPatch}");

            // Background patch refused: show a generic error and stay on this page.
            if (!canPatch)
            {
                ShowErrorNotification();
                return;
            }

            _appServices.Navigation.NavigateToBackgroundSoftwareUpdateView(Product.ProductInfo?.JabberId!, true);

            return;
        }

        using (PageLoader.CreateLoadingScope())
        {
            var softwareVersion = string.Empty;
            // Only on non-live builds and for DE16 is the displayed version text passed as the
            // target version. Otherwise an empty string is passed.
            if (!StaticBuildTypeManager.IsLiveAnyWhere && ProductTypeFactory.AllProducts.DE16?.Equals(Product.ProductType) == true)
            {
                softwareVersion = FormatVersionString(VersionLabelVM.VersionAsText);
            }

            await _setupInitializer.InitializeSoftwareUpdateFromSettingsAsync(Product, softwareVersion);

            // Set only after the initializer has finished, inside the loading scope.
            Product.SoftwareUpdate.ShouldCheckForUpdates = true;
        }

        // Analytics are published only for this path, because the Zenith and background paths
        // return earlier.
        _tinyMessengerHub.Publish(AppFirmwareUpdateAnalyticsMessage.AppFirmwareUpdate());
    }

    private string FormatVersionString(string versionText)
    {
        if (string.IsNullOrEmpty(versionText))
        {
            return string.Empty;
        }

        // Uses the helper's parsed version, or the raw text when the helper returns null.
        return VersionHelper.ProductSoftwareVersion(versionText) ?? versionText;
    }

    private void ShowErrorNotification()
    {
        _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.GeneralError, NotificationType.Failed));
    }

    private async void EnterRebootForDualSetup()
    {
        using (PageLoader.CreateLoadingScope())
        {
            // Reboots the product, then goes to the main tab without history; both happen under
            // the loading scope.
            await Product.Power.EnterRebootAsync();
            _appServices.Navigation.NavigateToMainTabNoHistory();
        }
    }

    private void AutomaticUpdateToggled(SwitchActionCellViewModel model)
    {
        _automaticallyUpdateThrottler.ChangeValue(model.Value);
    }

    private void SetAutomaticallyUpdate(bool shouldAutomaticallyUpdate)
    {
        _automaticallyUpdateExecutor.SetAutomaticallyUpdate(Product, shouldAutomaticallyUpdate);
    }

    private void TriggerPatchForZenith()
    {
        // Null Product or SoftwareUpdate short-circuits the whole chain. Failures of the update
        // are only logged.
        Product?.SoftwareUpdate?.RunUpdateProcessAsync(progrss => { })
            .RunNonBlocking(ex => _logger.Error("Failed triggering update"));
    }

    private void OnAutomaticUpdatesToggled(object sender, EventArgs e)
    {
        // A background-update toggle change re-runs the full update check.
        RefreshData();
    }
}
