/*
 * Backs a Cast information page for one product. At view initialisation a ProductInfo arrives as
 * JSON under ParameterKey and is resolved to a product by its JabberId. That product's Cast setup
 * info then fills the usage-data switch, the version cell and the footer's secondary button label,
 * and some product types also run a background module lookup for the version. While the page is
 * loaded, flipping the switch writes the choice back to the product, and that subscription is
 * removed on unload. The remaining cells and footer buttons open fixed web pages through the
 * navigation service or hand off to an external app.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Dratedex.Models;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Info;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using System.Text.Json;

namespace OneApp.PageModels.Features.Products.InfoDetails;

public class ProductInfoCastViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Key under which the caller passes the serialised ProductInfo in the navigation parameters.
    /// </summary>
    public const string ParameterKey = "ParameterKey";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductInfoCastViewModel));
    private readonly IProductList _productList;
    private readonly INavigationService _navigationService;
    private readonly IConnectedAudioInfoManager _connectedAudioInfoManager;
    private readonly IExternalAppService _externalAppService;
    /// <summary>
    /// Set only when the deserialised info resolves to a known product. Every Cast call below
    /// reaches the manager through its Sources and returns early while it is null.
    /// </summary>
    private IProduct? _product;
    private ProductInfo? _productInfo;
    private string? _versionNumber;
    private InfoActionCellViewModel _versionActionCellViewModel;
    private SwitchActionCellViewModel _usageSwitchCellViewModel;
    private CommandActionCellViewModel _privacyTermsCellViewModel;
    private CommandActionCellViewModel _privacySettingsCellViewModel;
    private CommandActionCellViewModel _licenseCellViewModel;

    public ProductInfoCastViewModel(IProductList productList, INavigationService navigationService, IConnectedAudioInfoManager connectedAudioInfoManager, IExternalAppService externalAppService)
    {
        PageTitle = FeatureResources.PageTitleGoogleCast;

        _connectedAudioInfoManager = connectedAudioInfoManager.ThrowIfParameterIsNull(nameof(connectedAudioInfoManager));
        _productList = productList.ThrowIfParameterIsNull(nameof(productList));
        _navigationService = navigationService.ThrowIfParameterIsNull(nameof(navigationService));
        _externalAppService = externalAppService.ThrowIfParameterIsNull(nameof(externalAppService));

        OpenCastLearnCommand = new RelayCommand(OpenCastLearn);
        OpenGoogleHomeCommand = new RelayCommand(OpenGoogleHome);

        _versionActionCellViewModel = new InfoActionCellViewModel(FeatureResources.ProductInfoCastVersion);
        _usageSwitchCellViewModel = new SwitchActionCellViewModel(FeatureResources.ProductInfoShareUsageData);
        _privacyTermsCellViewModel = new CommandActionCellViewModel(FeatureResources.ProductInfoCastTermsTitle, new GuardedRelayCommand(OpenCastTerms), ImageType.ChevronRight, isEnabled: true);
        _privacySettingsCellViewModel = new CommandActionCellViewModel(FeatureResources.ProductInfoCastPrivacyTitle, new GuardedRelayCommand(OpenCastPrivacy), ImageType.ChevronRight, isEnabled: true);
        _licenseCellViewModel = new CommandActionCellViewModel(FeatureResources.ProductInfoCastLicenseTitle, new GuardedRelayCommand(OpenCastLicense), ImageType.ChevronRight, isEnabled: true);

        // The secondary button starts with empty text. It only gets a label when setup info shows
        // that terms are not yet accepted on a product type that SupportsMozart.
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(FeatureResources.ProductInfoCastLearnTitle, OpenCastLearnCommand);
        FooterViewModel.UseSecondaryButton(string.Empty, OpenGoogleHomeCommand);
    }

    public RelayCommand OpenCastLearnCommand { get; }

    public RelayCommand OpenGoogleHomeCommand { get; }

    public string? VersionNumber
    {
        get { return _versionNumber; }
        set
        {
            Set(ref _versionNumber, value);
            // The value is mirrored into the version cell, so the cell shows whatever was written
            // last, including the placeholder text set by LoadModuleInfoAsync.
            _versionActionCellViewModel.InfoValue = value;
        }
    }

    public InfoActionCellViewModel VersionActionCellViewModel => _versionActionCellViewModel;

    public SwitchActionCellViewModel UsageSwitchCellViewModel => _usageSwitchCellViewModel;

    public CommandActionCellViewModel PrivacyTermsCellViewModel => _privacyTermsCellViewModel;

    public CommandActionCellViewModel PrivacySettingsCellViewModel => _privacySettingsCellViewModel;

    public CommandActionCellViewModel LicenseCellViewModel => _licenseCellViewModel;

    /// <summary>
    /// Fetches setup info afresh on every load and repeats the footer-label check from
    /// LoadProductSourceInfo. Being async void, it is started but not awaited by
    /// OnDerivedLoadAsync.
    /// </summary>
    public async void CheckTermsAndConditionsForChromecast()
    {
        var chromeCastManager = _product?.Sources?.ChromeCast;

        if (chromeCastManager is not null)
        {
            var chromecastInfo = await chromeCastManager.GetChromeCastSetupInfoAsync();

            // All three must hold: setup info came back, the product type SupportsMozart, and
            // terms are not yet accepted. _product is non-null here because chromeCastManager was
            // reached through it.
            if (chromecastInfo is not null && _product!.ProductType.Capabilities.TypeCapabilities.SupportsMozart && !chromecastInfo.HasAcceptedTermsAndConditions)
            {
                FooterViewModel.Secondary.Text = FeatureResources.ProductSetupGoogleCastRedirectButton;
            }
        }
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        try
        {
            // A missing key or malformed JSON throws here. The catch only logs, so the page still
            // initialises with no product and the Cast calls become no-ops.
            _productInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ParameterKey]);

            if (_productInfo != null)
            {
                _product = _productList.ResolveByJabberId(_productInfo.JabberId);

                if (_product != null)
                {
                    // LoadProductSourceInfo is async void, so it is started here and
                    // initialisation continues without waiting for the setup info to arrive.
                    LoadProductSourceInfo();

                    // Only DRATEDEX products report module info; for others the version comes solely
                    // from the Cast setup info.
                    if (_product is DratedexProduct)
                    {
                        BackgroundTask.RunNonBlocking(LoadModuleInfoAsync());
                    }
                }
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while retrieving the product information");
        }

        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        CheckTermsAndConditionsForChromecast();

        // Subscribed on load and removed on unload, so switch changes are written to the product
        // only while the page is loaded.
        _usageSwitchCellViewModel.ValueChanged += ShareUsageChangedAsync;

        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _usageSwitchCellViewModel.ValueChanged -= ShareUsageChangedAsync;

        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Sends the switch's current value rather than the event argument, and fetches fresh setup
    /// info each time because the setter needs it. A value the product did not take turns the
    /// switch back without sending it again.
    /// </summary>
    private async void ShareUsageChangedAsync(object? sender, bool e)
    {
        var chromeCastManager = _product?.Sources?.ChromeCast;

        if (chromeCastManager is null)
        {
            return;
        }

        var info = await chromeCastManager.GetChromeCastSetupInfoAsync();

        if (info is null || !await chromeCastManager.SetShareUsageDataAsync(info, _usageSwitchCellViewModel.Value))
        {
            _usageSwitchCellViewModel.RevertValueIfFailedWithoutInvokingChanges();
        }
    }

    /// <summary>
    /// Fills the page from one setup-info fetch: the footer label, the switch position and, when
    /// non-empty, the Cast version. When LoadModuleInfoAsync also runs, the two may write
    /// VersionNumber in either order, and the later write is what is shown.
    /// </summary>
    private async void LoadProductSourceInfo()
    {
        var chromeCastManager = _product?.Sources?.ChromeCast;

        if (chromeCastManager is null)
        {
            return;
        }

        var info = await chromeCastManager.GetChromeCastSetupInfoAsync();

        if (info is not null)
        {
            if (_product!.ProductType.Capabilities.TypeCapabilities.SupportsMozart && !info.HasAcceptedTermsAndConditions)
            {
                FooterViewModel.Secondary.Text = FeatureResources.ProductSetupGoogleCastRedirectButton;
            }

            // Sets the switch from the product's current setting so the page opens with the stored
            // value.
            _usageSwitchCellViewModel.Value = info.HasShareUsageData;

            if (!string.IsNullOrEmpty(info.CastVersion))
            {
                VersionNumber = info.CastVersion;
            }
        }
        else
        {
            _logger.Warn($"Could not find Google cast source for {_product}");
        }
    }

    /// <summary>
    /// Shows the "determining" placeholder first, then replaces it with the version of the first
    /// module whose FriendlyName contains the Cast marker text. For example, a module named
    /// "GoogleCastModule" matches, and the match is case-sensitive. A matched module without an
    /// Application yields null, and a null list or no match shows "unknown" and logs a warning.
    /// </summary>
    private async Task LoadModuleInfoAsync()
    {
        if (_product?.DeviceInfo is null)
        {
            return;
        }

        VersionNumber = FeatureResources.GeneralDetermining;

        var moduleInfoList = await _product.DeviceInfo.GetModulesInfoAsync();
        var moduleInfo = moduleInfoList?.FirstOrDefault(x => x.FriendlyName.Contains("GoogleCast"));

        if (moduleInfo is not null)
        {
            VersionNumber = moduleInfo.Application?.Version;
        }
        else
        {
            VersionNumber = FeatureResources.GeneralUnknown;
            _logger.Warn($"Couldn't find google cast version number for {_product}");
        }
    }

    /// <summary>
    /// Each of these opens the in-app web page at a fixed address. The cell commands wrap them in
    /// GuardedRelayCommand, while the footer commands use plain RelayCommand.
    /// </summary>
    private void OpenCastLearn()
    {
        _navigationService.NavigateToProductInfoCastWeb("https://www.google.com/intl/en_us/chromecast/built-in/learn/audio/");
    }

    private void OpenCastTerms()
    {
        _navigationService.NavigateToProductInfoCastWeb("https://www.google.com/policies/");
    }

    private void OpenCastPrivacy()
    {
        _navigationService.NavigateToProductInfoCastWeb("https://support.google.com/chromecastbuiltin/answer/6076570");
    }

    private void OpenCastLicense()
    {
        _navigationService.NavigateToProductInfoCastWeb("https://support.google.com/chromecastbuiltin/answer/6121012");
    }

    /// <summary>
    /// Bound to the footer's secondary button, whose label is only filled in when the terms check
    /// above passes.
    /// </summary>
    private void OpenGoogleHome()
    {
        _externalAppService.OpenAppGoogleHomeAppForDeviceSetupAsync();
    }
}
