/*
 * Shows one product's sound-shape setup status as a list of rows and offers actions to load a
 * design or run diagnostics. The product arrives as JSON under ParameterKey in the navigation
 * parameters. It is resolved against the product list when the view initializes and kept in
 * _product for the page's lifetime. Loading builds the rows with placeholder values, awaits the
 * shape status and then fills them in. The row commands pass that same product to the setup
 * initializer.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Dratedex.Interfaces;
using OneApp.Dratedex.Managers.Sound;
using OneApp.Dratedex.Products;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Products.Settings.JalnoRoShape;

public class ShapeInfoPageModel : ListArchetypeViewModel
{
    /// <summary>
    /// Callers must put a serialized ProductInfo in the navigation parameters under this key, which
    /// is the class name.
    /// </summary>
    public const string ParameterKey = nameof(ShapeInfoPageModel);

    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<IJalnoRoShapeManager> _shapeManager;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IProductSetupInitializer> _setupInitializer;

    private IProduct? _product;

    public ShapeInfoPageModel(
        Lazy<IProductList> productList,
        Lazy<IJalnoRoShapeManager> soundShapeManager,
        Lazy<INavigationService> navigationService,
        Lazy<IProductSetupInitializer> setupInitializer)
    {
        PageTitle = FeatureResources.ShapeConfigurationInfoTitle;
        _productList = productList;
        _shapeManager = soundShapeManager.ThrowIfParameterIsNull(nameof(soundShapeManager));
        _navigationService = navigationService.ThrowIfParameterIsNull(nameof(navigationService));
        _setupInitializer = setupInitializer.ThrowIfParameterIsNull(nameof(setupInitializer));
    }

    /// <summary>
    /// Each service comes from its Lazy wrapper, so it is resolved only on first use rather than
    /// during construction.
    /// </summary>
    private IProductList ProductList => _productList.Value;

    private IJalnoRoShapeManager ShapeManager => _shapeManager.Value;

    private INavigationService NavigationService => _navigationService.Value;

    private IProductSetupInitializer SetupInitializer => _setupInitializer.Value;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        try
        {
            // A missing key makes the indexer throw, and malformed JSON makes Deserialize throw.
            // Both are caught below, so the page still initializes, only without a product.
            var productInfo = JsonSerializer.Deserialize<Core.Models.Product.ProductInfo>(parameters[ParameterKey]);
            if (productInfo != null)
            {
                // If no product matches the JabberId, _product stays null and OnDerivedLoadAsync
                // later skips building any rows.
                _product = ProductList.ResolveByJabberId(productInfo.JabberId);
                if (_product is null)
                {
                    _logger.Warn($"Product {productInfo} not found");
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occurred while retrieving the product information");
        }

        // The base initialization runs whether or not the product was found.
        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        if (_product is not null)
        {
            // Every info row starts with this placeholder, so the list can be shown before the
            // status call returns.
            const string loadingValue = "...";
            var status = new CommandActionCellViewModel(FeatureResources.ShapeConfigurationInfoStatus)
            {
                InfoValue = loadingValue
            };
            var amplifiers = new CommandActionCellViewModel(FeatureResources.ShapeConfigurationInfoNumberOfAmplifiers)
            {
                InfoValue = loadingValue
            };
            var designId = new CommandActionCellViewModel(FeatureResources.ShapeConfigurationInfoDesignId)
            {
                InfoValue = loadingValue
            };
            var name = new CommandActionCellViewModel(FeatureResources.GeneralName)
            {
                InfoValue = loadingValue
            };
            var errorMessage = new CommandActionCellViewModel(FeatureResources.ShapeConfigurationInfoErrorMessage)
            {
                InfoValue = loadingValue
            };
            var a2b = new CommandActionCellViewModel(FeatureResources.ShapeConfigurationInfoA2BStatus)
            {
                InfoValue = loadingValue
            };
            var loadShape = new CommandActionCellViewModel(
                FeatureResources.ShapeInfoLoadDesignId,
                new CommunityToolkit.Mvvm.Input.RelayCommand(() => NavigateToSelectShape()),
                Core.Models.Images.ImageType.LEGACY_REMOTECONTROLLERCHEVRON);

            var runDiagnostics = new CommandActionCellViewModel(
                FeatureResources.ShapeDiagnosticsHeader,
                new CommunityToolkit.Mvvm.Input.RelayCommand(() => NavigateToRunShapeDiagnostics()),
                Core.Models.Images.ImageType.LEGACY_REMOTECONTROLLERCHEVRON);

            // The diagnostics row is held back from the initial list and may be appended after the
            // status is known.
            ActionList = new ObservableCollection<ActionCellBaseViewModel>()
            {
                status,
                amplifiers,
                designId,
                name,
                errorMessage,
                a2b,
                loadShape
            };

            // The rows are already visible with placeholders while this awaits. If the call
            // throws, the exception leaves the method before base.OnDerivedLoadAsync runs, and the
            // placeholders stay.
            var shapeStatus = await ShapeManager.GetShapeStatusAsync(_product);
            status.InfoValue = GetStatusText(shapeStatus);
            amplifiers.InfoValue = shapeStatus.NumberOfAmplifiers.ToString();
            // A null design id or name is shown as unknown, while the error message and A2B status
            // are assigned as they come.
            designId.InfoValue = shapeStatus.DesignId ?? FeatureResources.ShapeConfigurationStatusUnknown;
            name.InfoValue = shapeStatus.Name ?? FeatureResources.ShapeConfigurationStatusUnknown;
            errorMessage.InfoValue = shapeStatus.ErrorMessage;
            a2b.InfoValue = shapeStatus.A2BStatus;

            // Diagnostics are offered only when the sound wall reports Complete, and the row goes
            // after "load design".
            if (shapeStatus.SoundWallStatus == Dratedex.Api.Zone.Resources.Sound.SoundWall.SoundWallStatus.Complete)
            {
                ActionList.Add(runDiagnostics);
            }
        }

        await base.OnDerivedLoadAsync();
    }

    private string GetStatusText(ShapeProductStatus status)
    {
        // Maps each known sound-wall state to its display text. For example, Init reads as not
        // configured. Any other value falls through to unknown.
        return status.SoundWallStatus switch
        {
            Dratedex.Api.Zone.Resources.Sound.SoundWall.SoundWallStatus.Complete => FeatureResources.ShapeConfigurationStatusConfigured,
            Dratedex.Api.Zone.Resources.Sound.SoundWall.SoundWallStatus.Error => FeatureResources.ShapeConfigurationStatusError,
            Dratedex.Api.Zone.Resources.Sound.SoundWall.SoundWallStatus.FirmwareUpdateInProgress => FeatureResources.ShapeConfigurationStatusUpdatingFirmware,
            Dratedex.Api.Zone.Resources.Sound.SoundWall.SoundWallStatus.SetupInProgress => FeatureResources.ShapeConfigurationStatusConfigurationInProgress,
            Dratedex.Api.Zone.Resources.Sound.SoundWall.SoundWallStatus.Init => FeatureResources.ShapeConfigurationStatusNotConfigured,
            _ => FeatureResources.ShapeConfigurationStatusUnknown
        };
    }

    /// <summary>
    /// This is async void so it fits the parameterless action that RelayCommand takes. Nothing
    /// awaits it, so the command returns before initialization finishes.
    /// </summary>
    private async void NavigateToRunShapeDiagnostics()
    {
        await SetupInitializer.InitializeShapeDiagnosticsAsync(_product);
    }

    private async void NavigateToSelectShape()
    {
        await SetupInitializer.InitializeShapeSelectDesignAsync(_product);
        // The configured check starts only after the design-selection setup completes, and it is
        // not awaited, so the command is not delayed by it.
        BackgroundTask.RunNonBlocking(LogShapeAlreadyConfiguratedAsync());
    }

    private async Task LogShapeAlreadyConfiguratedAsync()
    {
        // The result is only written to the log and does not change the page.
        var alreadyConfiguratedSelectDesign = await ShapeManager.IsAlreadyConfiguredAsync(_product);
        _logger.Info("Shape Already Configured: " + alreadyConfiguratedSelectDesign);
    }
}
