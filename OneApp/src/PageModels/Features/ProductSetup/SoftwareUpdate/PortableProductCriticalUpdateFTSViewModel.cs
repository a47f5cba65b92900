using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Session;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.SoftwareUpdate;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.Device;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Software;
using OneApp.Layouts.Archetypes;
using OneApp.Utilities.Helpers;

namespace OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

/// <summary>
/// Offers an important update either now in the foreground or later in the background during
/// first-time setup.
/// </summary>
public class PortableProductCriticalUpdateFTSViewModel : ImageContentArchetypeViewModel
{
    #region Constructors

    public PortableProductCriticalUpdateFTSViewModel(IAppServices appServices, Cloud.IRepository repository, ISessionManager sessionManager, INotificationManager notificationManager, INavigationService navigationService, IBackgroundSoftwareUpdateExecutor updateExecutor, IBackgroundSoftwareUpdateTransferHandler transferHandler)
    {
        _navigationService = navigationService;
        _updateExecutor = updateExecutor;
        _transferHandler = transferHandler;
        _notificationManager = notificationManager;
        _updateInfoRetriever = new SoftwareUpdateInfoRetriever(appServices, repository, sessionManager);
        PageTitle = OneApp.Strings.FeatureResources.GeneralImportantUpdate;
        FooterViewModel.UseContainer = true;
        FooterViewModel.IsStatic = true;
        FooterViewModel.UseHeroButton(OneApp.Strings.FeatureResources.SoftwareInstallNow, new AsyncRelayCommand(InstallOnForegroundAsync));
        FooterViewModel.UseSecondaryButton(OneApp.Strings.FeatureResources.BackgroundUpdateInstallLater, new AsyncRelayCommand(InstallInBackgroundAsync));
        ReleaseContentViewModel = new SoftwareReleaseNotesViewModel();
    }

    #endregion

    #region Properties

    /// <summary>
    /// The back button is shown except once the product has already been set up.
    /// </summary>
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.ShowBackButton_NotAfterProductHasSetup;

    private string _descriptionText = string.Empty;
    public string DescriptionText
    {
        get => _descriptionText;
        set => Set(ref _descriptionText, value);
    }

    public SoftwareReleaseNotesViewModel ReleaseContentViewModel { get; }

    private IProduct Product => SetupConductor?.Parameters?.Product;
    private readonly IBackgroundSoftwareUpdateExecutor _updateExecutor;
    private readonly IBackgroundSoftwareUpdateTransferHandler _transferHandler;
    private readonly INotificationManager _notificationManager;
    private readonly INavigationService _navigationService;
    private readonly SoftwareUpdateInfoRetriever _updateInfoRetriever;
    #endregion

    #region Methods

    #region Overrides

    protected override async Task OnDerivedLoadAsync()
    {
        ProductInfo = Product?.ProductInfo;
        // Falls back to the generic device label when no product type matches the product info.
        DescriptionText = OneApp.Strings.FeatureResources.BackgroundUpdateImportantDescription.SafeFormat(ProductTypeFactory.GetByProductInfo(ProductInfo)?.DisplayName ?? OneApp.Strings.FeatureResources.GeneralDevice);
        ProductImageType = ProductImageType.Device;
        await SetUpdateInfoAsync();
    }

    private async Task SetUpdateInfoAsync()
    {
        var updateInfo = await _updateInfoRetriever.RetreiveProductSoftwareUpdateInfoAsync(Product);
        var releaseNotes = updateInfo.ReleaseNotes ?? string.Empty;

        // Without a new version text there is nothing to show, so release notes are hidden and no
        // target version is recorded.
        if (string.IsNullOrEmpty(updateInfo.NewVersionAsText))
        {
            ReleaseContentViewModel.IsVisible = false;
            return;
        }

        // Only non-live builds record the target version, formatted to four parts, in the setup
        // parameters.
        if (!StaticBuildTypeManager.IsLiveAnyWhere)
        {
            var setupParameters = SetupConductor.Parameters;
            if (setupParameters != null)
            {
                setupParameters.SoftwareVersionTarget = updateInfo.UpdateInfo?.NewVersion?.Version.ConvertVersionToString(4);
            }
        }

        ReleaseContentViewModel.SetContent(releaseNotes);

        var version = updateInfo.UpdateInfo?.NewVersion?.Version;

        if (version != null)
        {
            // The version is set only when present; release notes were already set, possibly to an
            // empty string.
            ReleaseContentViewModel.SetVersion(version);
        }
    }

    private async Task InstallOnForegroundAsync()
    {
        // Navigation to the update view happens before the conductor advances; the true argument
        // is passed through unchanged.
        _navigationService.NavigateToSetupSoftwareUpdateView(true);
        await SetupConductor.NextComponentAsync();
    }

    private async Task InstallInBackgroundAsync()
    {
        // Background updates need both product support for them and an ISyrotecProduct; otherwise
        // the phase is skipped without starting anything.
        if (Product?.ProductInfo.SupportsBackgroundUpdates() == true &&
            Product is ISyrotecProduct syrotecProduct)
        {
            // Clears the flag that makes the transfer handler ignore background update requests
            // during first-time setup, so the update started next is not dropped.
            _transferHandler.ShouldIgnoreBackgroundUpdateRequestsDuringFTS = false;

            if (await _updateExecutor.StartUpdateIfNeededAsync(syrotecProduct))
            {
                // The downloading notice appears only when the executor reports it actually
                // started an update.
                _notificationManager.ShowNotification(new NotificationMessage(OneApp.Strings.FeatureResources.GeneralNewSoftwareDownloading));
            }
        }

        // Skips the whole phase, not only this page, whether or not a background update started.
        await SetupConductor.SkipCurrentPhaseAsync();
    }
    #endregion

    #endregion
}
