/*
 * Drives the page shown while a product's firmware update runs in the background, from transfer
 * through install to completion. Once the view gets a product id, loading checks that the product
 * supports background updates. For an ISyrotecProduct it also hooks the transfer events of both
 * the product and its case, and subscribes to a global update-state stream. Raw transfer progress
 * goes through the progress coordinator to the software update monitor, while global state changes
 * are marshalled to the main thread, where each new state picks a page layout. Unloading undoes
 * the subscriptions and releases the keep-screen-on token, so load and unload must come in pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.DFU.FirmwareCoordinator;
using OneApp.Syrotec.Managers.Session;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Navigation;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.InAppNotificationManager;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Logging;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product.Software;
using OneApp.Layouts.Archetypes.Specifics;
using OneApp.Managers;
using OneApp.Navigation.NavigationParameters;
using OneApp.Navigation.PageModels.ProductSetup.GeneralPurpose.SoftwareUpdate;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;

using static Unfinished.DE16;

namespace OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

public class BackgroundSoftwareUpdateViewModel : UpdatingImageContentArchetypeViewModelBase
{
    /// <summary>
    /// Key under which navigation passes the product id; the id is read back in
    /// OnViewInitializedAsync.
    /// </summary>
    public const string ParameterKey = nameof(ParameterKey);

    private readonly IProductList _productList;
    private readonly IAppServices _appServices;
    private readonly IAppEssentialsService _appEssentialService;
    private readonly ILocalNotificationManager _localNotificationManager;
    private readonly IBackgroundSoftwareUpdateTransferHandler _bgSWUpdateHandler;
    private readonly SoftwareUpdateDeveloperInfoHelper _developerInfoHelper;
    private readonly BackgroundSoftwareUpdateExecutor _backgroundSoftwareUpdateExecutor;
    private readonly ISoftwareUpdateMonitor _softwareUpdateMonitor;

    /// <summary>
    /// Created per view model instance, so each page has its own progress handler and coordinator
    /// and does not share their progress with other pages.
    /// </summary>
    private readonly BackgroundSoftwareUpdateProgressHandler _backgroundSoftwareUpdateProgressHandler = new();
    private readonly SoftwareUpdateProgressCoordinator _progressCoordinator = new();

    /// <summary>
    /// Last state applied to the UI; UpdateUIFromState compares against it so a repeated state does
    /// not rebuild the page or restart navigation.
    /// </summary>
    private CommonSoftwareUpdateStatesEnum _currentState;
    private IDisposable _screenOnDisposable;
    private IDisposable _connectionDisposable;
    private IDisposable _backgroundUpdateStateDisposable;
    private IProduct _product;

    public event EventHandler<SoftwareUpdateProgress> UpdateStateChanged;

    public SoftwareReleaseNotesViewModel ReleaseContentViewModel { get; }

    /// <summary>
    /// Only stores services and builds the static parts of the page; product-dependent setup waits
    /// until the product id arrives in OnViewInitializedAsync.
    /// </summary>
    public BackgroundSoftwareUpdateViewModel(
        IAppServices appServices,
        IBackgroundSoftwareUpdateTransferHandler transferHandler,
        IProductList productList,
        IAppEssentialsService appEssentialsService,
        ISoftwareUpdateMonitor softwareUpdateMonitor,
        ILocalNotificationManager localNotificationManager,
        IRepository repository,
        ISessionManager sessionManager,
        ICaseManager caseManager,
        IFeatureFlagManager featureFlagManager)
    {
        _productList = productList;
        _appServices = appServices;
        _bgSWUpdateHandler = transferHandler;
        _appEssentialService = appEssentialsService;
        _softwareUpdateMonitor = softwareUpdateMonitor;
        _localNotificationManager = localNotificationManager;

        // Initialize basic properties that don't need product data
        PageTitle = FeatureResources.SoftwareUpdateDownloadingUpdate;
        _currentState = CommonSoftwareUpdateStatesEnum.None;

        FooterViewModel.IsStatic = true;
        FooterViewModel.UseContainer = true;
        BackButtonType = BackButtonTypesEnum.Drawer;
        RightNavigationItems = [];
        ReleaseContentViewModel = new SoftwareReleaseNotesViewModel();
        ShowProgress = true;
        // The helper reports developer text back through DeveloperProgressUpdated, which copies it
        // into DeveloperInfoText.
        _developerInfoHelper = new SoftwareUpdateDeveloperInfoHelper(softwareUpdateMonitor, DeveloperProgressUpdated);
        _backgroundSoftwareUpdateExecutor = new BackgroundSoftwareUpdateExecutor(
            appServices, repository, sessionManager, caseManager,
            transferHandler, localNotificationManager, featureFlagManager);
    }

    /// <summary>
    /// A missing key makes the dictionary indexer throw, and an empty or whitespace id is rejected
    /// next, so a product is resolved only from a non-blank id.
    /// </summary>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var productId = parameters[ParameterKey];
        productId.ThrowIfParameterIsNullOrWhiteSpace();

        _product = _productList.ResolveByJabberId(productId);
        ProductInfo = _product.ProductInfo;
        ProductImageType = ProductImageType.ProductHero;

        return base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// A null product or one whose ProductInfo reports no background-update support ends loading
    /// with an ArgumentException before any subscription is made.
    /// </summary>
    protected override async Task OnDerivedLoadAsync()
    {
        if (!(_product?.ProductInfo.SupportsBackgroundUpdates() ?? false))
        {
            throw new ArgumentException($"_product {_product?.FriendlyName} does not support background update");
        }

        if (_product is ISyrotecProduct syrotecProduct)
        {
            // Handlers are attached and listening is started before the global state stream is
            // subscribed to.
            LoadProductBackgroundUpdateManagers(syrotecProduct);
            _backgroundUpdateStateDisposable = _backgroundSoftwareUpdateProgressHandler.GlobalUpdateStateChanged
                .Subscribe(OnUpdateProgressChanged);
        }

        // The using disposes the previous connection subscription, if any, once the new one is
        // stored, so repeated loads keep a single live subscription; a null previous value is
        // allowed by using.
        using (_connectionDisposable)
        {
            _connectionDisposable = _product?.ConnectionManager
                .ListenForConnectionChanges()
                .Subscribe(OnConnectionStateChanged);
        }

        _developerInfoHelper.Load();
        SetReleaseNotesContent();
        AcquireScreenLock();

        await base.OnDerivedLoadAsync();
    }

    /// <summary>
    /// Undoes OnDerivedLoadAsync: the using blocks dispose the stored subscriptions after clearing
    /// the fields, and the event handlers are detached with the same delegates that were attached.
    /// </summary>
    protected override Task OnDerivedUnloadAsync()
    {
        using (_connectionDisposable)
            _connectionDisposable = null;

        using (_backgroundUpdateStateDisposable)
            _backgroundUpdateStateDisposable = null;

        if (_product is ISyrotecProduct syrotecProduct)
        {
            UnloadProductBackgroundUpdateManagers(syrotecProduct);
        }

        _developerInfoHelper.Unload();
        ReleaseScreenLock();
        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Finish runs only when the page is finalized, after Unload has already been called on each
    /// unload.
    /// </summary>
    protected override Task OnPageFinalizedAsync()
    {
        _developerInfoHelper.Finish();
        return base.OnPageFinalizedAsync();
    }

    /// <summary>
    /// Progress is taken from two sources, the product's own background update manager and the
    /// case's manager, each routed to its own handler so the coordinator can tell them apart.
    /// </summary>
    private void LoadProductBackgroundUpdateManagers(ISyrotecProduct syrotecProduct)
    {
        _backgroundSoftwareUpdateProgressHandler.SetupBackgroundManagersProgressHandlers(syrotecProduct);
        syrotecProduct.SyrotecBackgroundSoftwareUpdate.TransferStateChanged += PublishProductSoftwareUpdateProgress;
        syrotecProduct.SyrotecProductCaseManager.ProductCase.BackgroundSoftwareUpdateManager.TransferStateChanged += PublishCaseSoftwareUpdateProgress;

        _backgroundSoftwareUpdateProgressHandler.StartListeningForProgressChanges();
    }

    /// <summary>
    /// Must mirror LoadProductBackgroundUpdateManagers exactly; a handler left attached would keep
    /// this view model referenced by the product's managers.
    /// </summary>
    private void UnloadProductBackgroundUpdateManagers(ISyrotecProduct syrotecProduct)
    {
        syrotecProduct.SyrotecBackgroundSoftwareUpdate.TransferStateChanged -= PublishProductSoftwareUpdateProgress;
        syrotecProduct.SyrotecProductCaseManager.ProductCase.BackgroundSoftwareUpdateManager.TransferStateChanged -= PublishCaseSoftwareUpdateProgress;

        _backgroundSoftwareUpdateProgressHandler.StopListeningForProgressChanges();
    }

    /// <summary>
    /// The hero button follows the connection only while it triggers an action that needs the
    /// product: restart in the ready state and complete in the wear-to-complete state. In other
    /// states the change is ignored.
    /// </summary>
    private void OnConnectionStateChanged(bool isConnected)
    {
        if (_currentState is CommonSoftwareUpdateStatesEnum.ReadyToCompleteSoftwareUpdate or CommonSoftwareUpdateStatesEnum.CompletingSoftwareUpdateWhenProductCheckSucceeds)
        {
            FooterViewModel.Hero.IsEnabled = isConnected;
        }
    }

    /// <summary>
    /// Same swap idiom as the connection subscription: any earlier keep-screen-on token is disposed
    /// after the new one is stored.
    /// </summary>
    private void AcquireScreenLock()
    {
        using (_screenOnDisposable)
        {
            _screenOnDisposable = _appEssentialService.KeepScreenTurnedOn();
        }
    }

    private void ReleaseScreenLock()
    {
        using (_screenOnDisposable)
        {
            _screenOnDisposable = null;
        }
    }

    /// <summary>
    /// Only a product with a background update manager updates the notes; otherwise the view model
    /// is left as it was.
    /// </summary>
    private void SetReleaseNotesContent()
    {
        if (_product is ISyrotecProduct syrotecProduct && syrotecProduct.SyrotecBackgroundSoftwareUpdate is { } backgroundSWUpdateManager)
        {
            // With no update info, the notes are hidden and the content and version are left
            // unchanged.
            if (backgroundSWUpdateManager.CurrentUpdateInfo == null)
            {
                ReleaseContentViewModel.IsVisible = false;
                return;
            }

            var releaseNotes = backgroundSWUpdateManager.CurrentUpdateInfo?.ReleaseNotes ?? string.Empty;
            var version = backgroundSWUpdateManager.CurrentUpdateInfo?.Version;

            ReleaseContentViewModel.SetContent(releaseNotes);
            ReleaseContentViewModel.SetVersion(version);
            // For example, notes present but a null Version leave the content set yet hidden,
            // while a non-null version with empty notes still shows the block.
            ReleaseContentViewModel.IsVisible = version != null; // show release notes if we have the version
        }
    }

    /// <summary>
    /// Runs on whatever thread the global stream emits on; the UpdateStateChanged event is raised
    /// there, and only the UI work is marshalled to the main thread.
    /// </summary>
    private void OnUpdateProgressChanged(SoftwareUpdateProgress progress)
    {
        // None is never forwarded, so listeners and the UI only see real states.
        if (progress.CurrentSoftwareUpdateState ==  CommonSoftwareUpdateStatesEnum.None)
        {
            return;
        }

        UpdateStateChanged?.Invoke(this, progress);

        UiContext.InvokeOnMainThread(() =>
        {
            UpdateTextIfNeeded(progress);
            UpdateUIFromState(progress.CurrentSoftwareUpdateState);
        });
    }

    /// <summary>
    /// Progress text is refreshed on every Transferring report, unlike the layout, which changes
    /// only when the state itself changes.
    /// </summary>
    private void UpdateTextIfNeeded(SoftwareUpdateProgress progress)
    {
        if (progress.CurrentSoftwareUpdateState == CommonSoftwareUpdateStatesEnum.Transferring)
        {
            var updateMetaData = SoftwareUpdateTextProvider.GetCurrentUpdateProgressTextBlock(_product, progress);
            MetaText = updateMetaData.ProgressText;
        }
    }

    /// <summary>
    /// The state is recorded before the switch, so a second report of the same state, such as
    /// FinishedSoftwareUpdate arriving again during the delay, returns early and does not navigate
    /// twice.
    /// </summary>
    private async void UpdateUIFromState(CommonSoftwareUpdateStatesEnum state)
    {
        if (state == _currentState)
            return;

        _currentState = state;

        // Update info can become available once the transfer starts, so the notes are reloaded
        // when entering Transferring.
        if (state == CommonSoftwareUpdateStatesEnum.Transferring)
        {
            SetReleaseNotesContent();
        }

        switch (state)
        {
            case CommonSoftwareUpdateStatesEnum.DeferringSoftwareUpdate:
            case CommonSoftwareUpdateStatesEnum.PreparingInstallForSoftwareUpdate:
            case CommonSoftwareUpdateStatesEnum.Transferring:
            case CommonSoftwareUpdateStatesEnum.Preparing:
                SetTransferringUI();
                break;
            case CommonSoftwareUpdateStatesEnum.TransferPaused:
            // A failed update uses the same paused layout, which also stops the transfer.
            case CommonSoftwareUpdateStatesEnum.UpdateFailed:
                SetupTransferPausedUI();
                break;
            case CommonSoftwareUpdateStatesEnum.ReadyToCompleteSoftwareUpdate:
                SetReadyToInstallUI();
                break;
            case CommonSoftwareUpdateStatesEnum.CompletingSoftwareUpdate:
                SetInstallingUI();
                break;
            // The finished layout stays visible for 2000 ms before the page navigates back, and
            // the success toast is sent after navigation.
            case CommonSoftwareUpdateStatesEnum.FinishedSoftwareUpdate:
                SetFinishedUI();
                await Task.Delay(2000);
                CleanupAndNavigateBack();
                SendCompletedToastNotification();
                break;
            // NotStarted leaves the page straight away.
            case CommonSoftwareUpdateStatesEnum.NotStarted:
                _appServices.Navigation.GoBack();
                break;
            case CommonSoftwareUpdateStatesEnum.CompletingSoftwareUpdateWhenProductCheckSucceeds:
                SetWearToCompleteUI();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The user is asked to wear the product before completing; the Complete button starts
    /// CompleteUpdate and is enabled only while the product is connected.
    /// </summary>
    private void SetWearToCompleteUI()
    {
        PageTitle = FeatureResources.WearToCompleteUpdateTitle;
        BodyText = FeatureResources.WearToCompleteUpdateDescription.SafeFormat(ProductInfo.FriendlyName ?? FeatureResources.GeneralProduct);
        // The existing hero button is removed before a new one is added with a different label and
        // command.
        FooterViewModel.RemoveHeroButton();
        FooterViewModel.UseHeroButton(FeatureResources.GeneralComplete, new GuardedRelayCommand(CompleteUpdate), isEnabled: _product?.IsConnected == true);
        ShowProgress = false;
        ReleaseContentViewModel.IsVisible = false;
        // Back navigation and the cancel item are removed, so leaving the page is not offered in
        // this state.
        BackButtonType = BackButtonTypesEnum.None;
        ResetNavigationItems();
    }

    /// <summary>
    /// Restart is shown but disabled during transfer; SetReadyToInstallUI later replaces it with an
    /// enabled button.
    /// </summary>
    private void SetTransferringUI()
    {

        RightNavigationItems = [new NavigationItem(FeatureResources.GeneralCancel, new GuardedRelayCommand(CancelUpdate))];

        BackButtonType = BackButtonTypesEnum.Back;

        PageTitle = FeatureResources.GeneralUpdateInProgress;

        BodyText = FeatureResources.BackgroundOtaTransferringText.SafeFormat(ProductInfo.FriendlyName ?? FeatureResources.GeneralProduct);
        FooterViewModel.UseHeroButton(FeatureResources.GeneralRestartNow, new AsyncRelayCommand(InstallUpdateAsync), isEnabled: false);
        ReleaseContentViewModel.IsVisible = true;
    }

    /// <summary>
    /// Entering the paused or failed layout stops the transfer through the transfer handler, then
    /// offers cancel and back.
    /// </summary>
    private void SetupTransferPausedUI()
    {
        _bgSWUpdateHandler.StopUpdateTransfer();

        RightNavigationItems = [new NavigationItem(FeatureResources.GeneralCancel, new GuardedRelayCommand(CancelUpdate))];

        PageTitle = FeatureResources.BLEUpdateErrorProductPausedTitle;

        BodyText = FeatureResources.BackgroundOtaTransferPausedText.SafeFormat(ProductInfo.FriendlyName ?? FeatureResources.GeneralProduct);
        MetaText = string.Empty;
        BackButtonType = BackButtonTypesEnum.Back;

        ReleaseContentViewModel.IsVisible = true;
    }

    /// <summary>
    /// The restart button runs InstallUpdateAsync and starts enabled only if the product is
    /// connected at this moment; later connection changes are applied through
    /// OnConnectionStateChanged.
    /// </summary>
    private void SetReadyToInstallUI()
    {
        PageTitle = FeatureResources.GeneralRestartToComplete;
        BodyText = FeatureResources.BackgroundOtaReadyToInstallText.SafeFormat(_product?.ProductInfo?.FriendlyName ?? FeatureResources.GeneralProduct);
        MetaText = string.Empty;

        ResetNavigationItems();

        BackButtonType = BackButtonTypesEnum.Back;

        ReleaseContentViewModel.IsVisible = true;
        FooterViewModel.UseHeroButton(FeatureResources.GeneralRestartNow, new AsyncRelayCommand(InstallUpdateAsync), isEnabled: _product?.IsConnected == true);
    }

    /// <summary>
    /// The drawer back button and removal of the footer button and cancel item leave no action on
    /// the page while the product reboots.
    /// </summary>
    private void SetInstallingUI()
    {
        BackButtonType = BackButtonTypesEnum.Drawer;

        PageTitle = FeatureResources.SetupProductFlowRebooting;
        BodyText = FeatureResources.BackgroundOtaInstallingText.SafeFormat(_product?.ProductInfo?.FriendlyName ?? FeatureResources.GeneralProduct);
        FooterViewModel.RemoveHeroButton();
        ReleaseContentViewModel.IsVisible = false;

        ResetNavigationItems();
    }

    private void SetFinishedUI()
    {
        FooterViewModel.RemoveHeroButton();
        PageTitle = FeatureResources.GeneralUpdateComplete;
        BodyText = FeatureResources.BackgroundOtaFinishedText.SafeFormat(_product?.FriendlyName ?? FeatureResources.GeneralProduct);
        MetaText = string.Empty;

        ReleaseContentViewModel.IsVisible = false;

        ResetNavigationItems();
    }

    /// <summary>
    /// Only assigns a new empty collection when there are items, so an already empty or null list
    /// is not replaced.
    /// </summary>
    private void ResetNavigationItems()
    {
        if (RightNavigationItems?.Any() == true)
        {
            RightNavigationItems = [];
        }
    }

    /// <summary>
    /// Shows a success notification with no cooldown and no click action, using the same text as
    /// the finished page body.
    /// </summary>
    private void SendCompletedToastNotification()
    {
        _appServices.Notification.ShowNotification(new NotificationMessage(
            message: FeatureResources.BackgroundOtaFinishedText.SafeFormat(_product?.ProductInfo.FriendlyName ?? FeatureResources.GeneralProduct),
            type: NotificationType.Success,
            cooldownDuration: CooldownDuration.None,
            duration: null,
            clickAction: null));
    }

    /// <summary>
    /// Stops the transfer and leaves the page; it is offered in the transferring and paused
    /// layouts.
    /// </summary>
    private void CancelUpdate()
    {
        TODO_BEFORE_RELEASE($"Is this ok for HID? TELNEMEX-7173");
        _bgSWUpdateHandler.StopUpdateTransfer();
        _appServices.Navigation.GoBack();
    }

    /// <summary>
    /// Only an ISyrotecProduct can be completed; for any other product the command does nothing.
    /// </summary>
    private async void CompleteUpdate()
    {
        if (_product is ISyrotecProduct syrotecProduct)
        {
            await syrotecProduct.SyrotecBackgroundSoftwareUpdate.ReconnectAndCompleteUpdateAsync();
        }
    }

    private void CleanupAndNavigateBack()
    {
        _appServices.Navigation.GoBack();
    }

    /// <summary>
    /// Products whose capabilities allow updating the case install through the combined executor,
    /// others through the product's own manager. Any exception is logged and not rethrown, so the
    /// command finishes without error.
    /// </summary>
    private async Task InstallUpdateAsync()
    {
        try
        {
            if (_product is ISyrotecProduct syrotecProduct && syrotecProduct.SyrotecBackgroundSoftwareUpdate is { } backgroundSWUpdateManager)
            {
                var canUpdateCase = _product.ProductType?.Capabilities.PortableAudioCapabilities.CanUpdateCase == true;

                if (canUpdateCase)
                {
                    await InstallCombinedUpdatesAsync(syrotecProduct);
                }
                else
                {
                    await backgroundSWUpdateManager.InstallUpdateAsync();
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failed to install software update");
        }
    }

    /// <summary>
    /// After the combined install finishes, the pending local software-update notification is
    /// cancelled; if the install throws, the notification is left in place.
    /// </summary>
    private async Task InstallCombinedUpdatesAsync(ISyrotecProduct syrotecProduct)
    {
        await _backgroundSoftwareUpdateExecutor.InstallCombinedUpdateAsync(syrotecProduct);
        CancelSoftwareTransferCompletedNotification();
    }

    private void DeveloperProgressUpdated(string developerInfoText)
    {
        DeveloperInfoText = developerInfoText;
    }

    /// <summary>
    /// Runs on the event source's thread; failures are logged and swallowed so a faulty report does
    /// not break the product's event raising.
    /// </summary>
    private void PublishProductSoftwareUpdateProgress(object sender, SoftwareUpdateProgress progress)
    {
        try
        {
            _progressCoordinator.OnEarbudProgress(progress);
            PublishProgressForDevelopers(progress);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to publish progress for product");
        }
    }

    /// <summary>
    /// Same as the product handler, but feeds the coordinator's case input.
    /// </summary>
    private void PublishCaseSoftwareUpdateProgress(object sender, SoftwareUpdateProgress progress)
    {
        try
        {
            _progressCoordinator.OnCaseProgress(progress);
            PublishProgressForDevelopers(progress);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to publish progress for case product");
        }
    }

    /// <summary>
    /// The coordinator may have no UI progress yet, in which case only the raw report is sent to
    /// the developer channel.
    /// </summary>
    private void PublishProgressForDevelopers(SoftwareUpdateProgress progress)
    {
            var uiProgress = _progressCoordinator.GetUiProgress();

            if (uiProgress != null)
                _softwareUpdateMonitor.SendProgress(uiProgress);
            
            _softwareUpdateMonitor.SendProgressForDevelopers(progress);
        
    }

    /// <summary>
    /// Cancels by notification type, so any pending software-update local notification is removed,
    /// not only one tied to this product.
    /// </summary>
    private void CancelSoftwareTransferCompletedNotification()
    {
        _localNotificationManager.CancelNotificationOfType(LocalNotificationTypeEnum.SoftwareUpdate);
    }
}
