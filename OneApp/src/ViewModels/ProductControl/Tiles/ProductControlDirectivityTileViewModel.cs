/*
 * Drives a product-control tile that switches sound directivity between narrow and wide and shows
 * the Sweet Spot (UWB) state. Loading or going online starts background reads of both states, and
 * product events re-read directivity, so the shown value follows the device. A user change goes
 * through UpdateSoundDirectivityAsync, which sets IsUpdatingDirectivity to disable the tile while
 * it runs, writes the value, and on failure reloads the device value. Two sheets enable UWB and
 * request permissions for the product and its stereo partner, or show the Sweet Spot experience.
 * The Sweet Spot state is refreshed after the unlock sheet has been displayed.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Uwb;
using OneApp.Application.Services;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Enums.Product;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ProductControl.Directivity;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Core.Models.Product.SweetSpot;
using OneApp.Interfaces;
using OneApp.Localization;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.SweetSpot;
using OneApp.ViewModels.ProductControl.Tiles.Base;
using System;
using System.Threading.Tasks;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlDirectivityTileViewModel : ProductControlTileBaseViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductControlDirectivityTileViewModel));

    #region Data
    /// <summary>
    /// Services are resolved once in the constructor and kept for the tile's lifetime.
    /// </summary>
    private readonly ISweetSpotManager _sweetSpotManager;
    private readonly ISheetManager _sheetManager;
    private readonly IUltraWideBandPermissionManager _uwbPermissionManager;
    private readonly IExternalAppService _externalAppService;
    /// <summary>
    /// Built once in the constructor; its buttons call CloseUnlockUwbSheet and
    /// StartUnlockUwbRequestAsync, which dismiss this same model.
    /// </summary>
    private readonly HeroContentSheetModel _unlockUwbSheetModel;
    private readonly FlexibleSweetSpotExperienceSheetModel _sweetspotSheetModel;

    private bool _isSweetSpotSupported;
    private bool _isSweetSpotReady;
    private bool _isSweetSpotActive;

    private ProductSoundDirectivityEnum _directivity;

    private bool _isUpdatingSweetSpot;
    private bool _isUpdatingDirectivity;
    /// <summary>
    /// Held by UpdateSoundDirectivityAsync while a directivity write is in progress, so overlapping
    /// requests do not run the write.
    /// </summary>
    private readonly SynchronizedAccessGuard _isUpdatingDirectivityGuard = new();
    #endregion Data

    #region Constructor
    public ProductControlDirectivityTileViewModel(IProduct product)
        : base(product, column: 4)
    {
        _sweetSpotManager = ServiceHelper.GetService<ISweetSpotManager>();
        _sheetManager = ServiceHelper.GetService<ISheetManager>();
        _uwbPermissionManager = ServiceHelper.GetService<IUltraWideBandPermissionManager>();
        _externalAppService = ServiceHelper.GetService<IExternalAppService>();

        _unlockUwbSheetModel = new HeroContentSheetModel
        {
            ImageType = ImageType.ProductUwbNotSupported,
            TitleViewModel = { Text = FeatureResources.FlexibleSweetSpotExperienceUnlockTitle },
            DescriptionViewModel = { Text = FeatureResources.FlexibleSweetSpotExperienceUnlockDescription },
            HintViewModel = { Text = FeatureResources.FlexibleSweetSpotExperienceUnlockVersion },
            CloseButtonViewModel = { Text = FeatureResources.GeneralNotNow, Command = new RelayCommand(CloseUnlockUwbSheet) },
            OkButtonViewModel = { Text = FeatureResources.GeneralEnable, Command = new AsyncRelayCommand(StartUnlockUwbRequestAsync) },
        };

        _sweetspotSheetModel = new FlexibleSweetSpotExperienceSheetModel(Product);
    }
    #endregion Constructor

    #region Properties
    private bool IsUpdatingSweetSpot
    {
        get => _isUpdatingSweetSpot;
        set
        {
            // IsEnabled is computed from this flag, so it must be re-raised whenever the flag
            // changes.
            Set(ref _isUpdatingSweetSpot, value);
            RaisePropertyChanged(nameof(IsEnabled));
        }
    }

    private bool IsUpdatingDirectivity
    {
        get => _isUpdatingDirectivity;
        set
        {
            // IsEnabled depends on this flag as well, so it is re-raised here too.
            Set(ref _isUpdatingDirectivity, value);
            RaisePropertyChanged(nameof(IsEnabled));
        }
    }

    /// <summary>
    /// Getter / setter for <see cref="DirectivityUpdated"/>
    /// </summary>
    public RelayCommand<bool>? DirectivityUpdated
    {
        get;
        set;
    }

    /// <summary>
    /// The secondary product used for stereo pair.
    /// </summary>
    public IProduct SecondaryProduct
    {
        get;
        private set;
    }

    /// <summary>
    /// The directivity
    /// </summary>
    public ProductSoundDirectivityEnum Directivity
    {
        get => _directivity;
        // Always raises a change, even when the value is unchanged, so a reload after a failed
        // write refreshes the UI.
        private set
        {
            _directivity = value;
            RaisePropertyChanged(nameof(Directivity));
        }
    }

    public bool IsSweetSpotSupported
    {
        get => _isSweetSpotSupported;
        set => Set(ref _isSweetSpotSupported, value);
    }

    public bool IsSweetSpotReady
    {
        get => _isSweetSpotReady;
        set => Set(ref _isSweetSpotReady, value);
    }

    public bool IsSweetSpotActive
    {
        get => _isSweetSpotActive;
        set => Set(ref _isSweetSpotActive, value);
    }

    /// <summary>
    /// Labels depend on the product and are re-raised in OnLoad.
    /// </summary>
    public string NarrowButtonLabel => ProductSoundDirectivityEnum.Narrow.ToText(Product);
    public string WideButtonLabel => ProductSoundDirectivityEnum.Wide.ToText(Product);
    /// <summary>
    /// The tile is disabled while either a Sweet Spot query or a directivity write is in progress.
    /// </summary>
    public override bool IsEnabled => !IsUpdatingSweetSpot && !IsUpdatingDirectivity;
    #endregion Properties

    #region Public methods
    public override void OnLoad()
    {
        RaisePropertyChanged(nameof(NarrowButtonLabel));
        RaisePropertyChanged(nameof(WideButtonLabel));
        // The backing fields are reset and the change is raised explicitly, so the UI drops stale
        // Sweet Spot state from an earlier load until UpdateSweetSpotStateAsync finishes.
        _isSweetSpotReady = false;
        RaisePropertyChanged(nameof(IsSweetSpotReady));
        _isSweetSpotSupported = false;
        RaisePropertyChanged(nameof(IsSweetSpotSupported));

        // Finds the stereo partner before the handlers are attached, so the unlock flow has a
        // secondary product to use.
        UpdateSecondaryProduct();

        // Each handler attached here is detached in OnUnload; repeated loads without unloads would
        // attach it more than once.
        AppManagers.ProductList.OnAllProductsChanged += OnAllProductsChanged;
        Product.ListeningMode.ListeningModeChanged += OnListeningModeChanged;
        Product.Sound.OnSoundSettingsChanged += OnSoundSettingsChanged;

        // Both refreshes start without waiting for each other; any failure is passed to the
        // matching log method instead of being thrown.
        _ = BackgroundTask.RunNonBlocking(UpdateSweetSpotStateAsync(), LogErrorWhenUpdatingSweetSpot);
        _ = BackgroundTask.RunNonBlocking(UpdateDirectivityFromProductAsync(), LogErrorWhenUpdatingDirectivity);

        base.OnLoad();
    }

    public override void OnUnload()
    {
        AppManagers.ProductList.OnAllProductsChanged -= OnAllProductsChanged;
        Product.ListeningMode.ListeningModeChanged -= OnListeningModeChanged;
        Product.Sound.OnSoundSettingsChanged -= OnSoundSettingsChanged;

        base.OnUnload();
    }

    /// <summary>
    /// A product that comes back online may have changed state, so both values are read again.
    /// </summary>
    public override void OnProductChangedToOnline()
    {
        _ = BackgroundTask.RunNonBlocking(UpdateSweetSpotStateAsync(), LogErrorWhenUpdatingSweetSpot);
        _ = BackgroundTask.RunNonBlocking(UpdateDirectivityFromProductAsync(), LogErrorWhenUpdatingDirectivity);

        base.OnProductChangedToOnline();
    }

    /// <summary>
    /// Sets directivity on the device. The updating callback runs only when the guard is taken,
    /// just before the write. A thrown exception counts as a failed write, and the guard is
    /// released in every case.
    /// </summary>
    public async Task UpdateSoundDirectivityAsync(ProductSoundDirectivityEnum directivity, Action updating)
    {
        IsUpdatingDirectivity = true;

        var result = true;
        try
        {
            if (_isUpdatingDirectivityGuard.TryAccessGuard())
            {
                updating.Invoke();

                result = await SetSoundDirectivityAsync(directivity);
            }
        }
        catch (Exception exception)
        {
            result = false;
            _logger.Error(exception, "Unexpected error setting directivity");
        }
        finally
        {
            _isUpdatingDirectivityGuard.Exit();
        }

        // On success the value is applied locally without reading it back; the caller is then
        // notified with true.
        if (result)
        {
            Directivity = directivity;
            
            DirectivityUpdated.TryExecute(true);
        }
        else
        {
            // On failure the value is read back from the device on the captured context before the
            // caller is notified with false, so the tile shows the real state again.
            await BackgroundTask.RunNonBlocking(UpdateDirectivityFromProductAsync(), LogErrorWhenUpdatingDirectivity, continueOnCapturedContext: true);
            
            DirectivityUpdated.TryExecute(false);

            _logger.Error($"Failed setting directivity to {directivity}");
        }

        IsUpdatingDirectivity = false;
    }

    public async Task ShowUnlockUwbSheetAsync()
    {
        // The state is refreshed only if the sheet was displayed, because the unlock flow there
        // may have enabled UWB.
        var isDisplayed = await _sheetManager.DisplayHeroContentSheetAsync(_unlockUwbSheetModel);
        if (isDisplayed)
        {
            await UpdateSweetSpotStateAsync();
        }
    }

    public async Task ShowSweetSpotSheetAsync()
    {
        // The sheet's returned flag is used directly as the new active state.
        IsSweetSpotActive = await _sheetManager.DisplayFlexibleSweetSpotExperienceSheetAsync(_sweetspotSheetModel);
    }
    #endregion Public methods

    #region Helper methods
    private void OnAllProductsChanged(object? sender, ReadOnlyCollectionChangedEventArgs<IProduct> e)
    {
        UpdateSecondaryProduct();
    }

    private void OnSoundSettingsChanged(object? sender, EventArgs e)
    {
        _ = BackgroundTask.RunNonBlocking(UpdateDirectivityFromProductAsync(), LogErrorWhenUpdatingDirectivity);
    }

    private void OnListeningModeChanged(object? sender, ListeningMode e)
    {
        _ = BackgroundTask.RunNonBlocking(UpdateDirectivityFromProductAsync(), LogErrorWhenUpdatingDirectivity);
    }

    /// <summary>
    /// When the product is not reachable this sets the default enum value.
    /// </summary>
    private async Task UpdateDirectivityFromProductAsync()
    {
        Directivity = await GetSoundDirectivityAsync();
    }

    private async Task UpdateSweetSpotStateAsync()
    {
        // An unreachable product is skipped entirely, so the Sweet Spot flags keep their last
        // values.
        if (Product?.IsReachable != true)
        {
            return;
        }

        IsUpdatingSweetSpot = true;

        try
        {
            // The finally block clears IsUpdatingSweetSpot even when this query throws; the
            // exception still reaches the caller.
            var sweetSpotResult = await _sweetSpotManager.HasBringSoundToMeAsync(product: Product);

            IsSweetSpotActive = sweetSpotResult == SweetSpotResult.Active;
            // Supported is true for Ready, Active, NotSupported and NotReachable; Ready is true
            // only for Ready or Active, and Active only for Active. For any other result all three
            // are false.
            IsSweetSpotSupported = sweetSpotResult
                is SweetSpotResult.Ready
                or SweetSpotResult.Active
                or SweetSpotResult.NotSupported
                or SweetSpotResult.NotReachable;
            IsSweetSpotReady = sweetSpotResult is SweetSpotResult.Ready or SweetSpotResult.Active;
        }
        finally
        {
            IsUpdatingSweetSpot = false;
        }
    }

    private void UpdateSecondaryProduct()
    {
        // The handler is detached from the previous partner first, so a replaced product no longer
        // raises reachability changes into this tile.
        if (SecondaryProduct != null)
        {
            SecondaryProduct.IsReachableChanged -= ProductReachableChanged;
        }

        // May be null when no stereo pair is found among the current products; then no handler is
        // attached.
        SecondaryProduct = Product.FindStereoPair(AppManagers.ProductList.Products);
        if (SecondaryProduct != null)
        {
            SecondaryProduct.IsReachableChanged += ProductReachableChanged;
        }
    }

    private async Task<ProductSoundDirectivityEnum> GetSoundDirectivityAsync()
    {
        if (Product?.IsReachable != true)
        {
            return default;
        }

        var directivityState = await Product.Directivity.GetDirectivityAsync();
        return directivityState.ToProductSoundDirectivity();
    }

    private async Task<bool> SetSoundDirectivityAsync(ProductSoundDirectivityEnum directivity)
    {
        // Without product info there is no way to map the enum to a device state, so false is
        // returned and the caller reloads the device value.
        if (Product?.ProductInfo == null)
        {
            return false;
        }

        var directivityState = directivity.ToDirectivityState(Product);
        return await Product.Directivity.SetDirectivityAsync(directivityState);
    }

    private void CloseUnlockUwbSheet()
    {
        _unlockUwbSheetModel.RequestDismissFromSheet(false);
    }

    private async Task StartUnlockUwbRequestAsync()
    {
        // Without both products there is nothing to enable, so the sheet is dismissed with true
        // just as on completion.
        if (Product == null || SecondaryProduct == null)
        {
            _logger.Error("One or both products are missing");
            _unlockUwbSheetModel.RequestDismissFromSheet(true);

            return;
        }

        //First make sure UWB is enabled on the products.
        await CheckEnabledAndSetIfNeededAsync();

        //Request permissions
        await CheckPermissionsAndRequestIfNeededAsync();

        _unlockUwbSheetModel.RequestDismissFromSheet(true);
    }

    /// <summary>
    /// Checks if uwb enabled on product and set enabled if not.
    /// </summary>
    /// <returns>A task.</returns>
    private async Task CheckEnabledAndSetIfNeededAsync()
    {
        try
        {
            // Both products are checked at the same time; an exception from either is logged here
            // and not rethrown.
            await Task.WhenAll(
                CheckEnabledAndSetByProductAsync(Product),
                CheckEnabledAndSetByProductAsync(SecondaryProduct)
            );
        }
        catch(Exception ex)
        {
            _logger.Error(ex, "Unexpected error when checking/enabling UWB");
        }
    }

    private async Task CheckEnabledAndSetByProductAsync(IProduct product)
    {
        var uwbEnabled = await product.Uwb.GetUwbEnabledAsync();
        // A null result counts as not enabled, so the set call is also sent when the state is
        // unknown.
        if (uwbEnabled != true)
        {
            await product.Uwb.SetUwbEnabledAsync(true);
        }
    }

    /// <summary>
    /// Checks if permissions are already given and request permissions if not.
    /// </summary>
    /// <returns>A task.</returns>
    private async Task CheckPermissionsAndRequestIfNeededAsync()
    {
        //Check if permissions are already given.
        var hasPermissions = await _uwbPermissionManager.HasPermissionsAsync();

        // A null result means the permission state is not yet decided, so the system request is
        // made. False opens the app settings instead, and true does nothing.
        if (hasPermissions == null)
        {
            await _uwbPermissionManager.RequestPermissionsAsync();
        }
        else if (hasPermissions == false)
        {
            _externalAppService.OpenAppSettings();
        }
    }

    private void LogErrorWhenUpdatingSweetSpot(Exception? ex)
    {
        _logger.Error(ex, "Exception occured while updating Sweet Spot state");
    }

    private void LogErrorWhenUpdatingDirectivity(Exception? ex)
    {
        _logger.Error(ex, "Exception occured while updating Directivity");
    }
    #endregion Helper methods
}
