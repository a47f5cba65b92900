/*
 * Runs a product control page: on load it picks the product to show, subscribes to product,
 * microphone, Bluetooth and tile-reload events, and starts delayed background work such as the
 * introduction sheet, permission requests, feedback prompts and product discovery. On unload it
 * removes those subscriptions again. SetProduct is the one path that swaps the shown product. It
 * cancels pending initialization, clears tiles and links, unhooks the old product's events,
 * publishes the new product through SelectedProductBehavior and then runs InitProductAsync in the
 * background. Tiles come from GetTilesToShow, and reachability is recomputed from the product's
 * connection manager whenever connection-related events fire.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Application.Services;
using OneApp.Cloud;
using OneApp.Controllers.AudioSource;
using OneApp.Controllers.Battery;
using OneApp.Controllers.Connectivity;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Microphone;
using OneApp.Core.Models.ProductControl;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Helpers;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.PageModels.Features.ProductSetup.SingleOwner.POOPageHandlers;
using OneApp.Pages;
using OneApp.SharedPlatforms.Developer;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Helpers;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.PageModels.ProductControl;

public class ProductControlPageModel : PageViewModelBase
{
    /// <summary>
    /// One logger is shared by every instance of the page model and is named after the class.
    /// </summary>
    private static readonly ILogger _logger =
        LoggerFactory.CreateLogger(nameof(ProductControlPageModel));
    
    /// <summary>
    /// Matched case-insensitively as substrings of the device info string in
    /// TemporaryH100iPhone17IssueDialog, together with the next constant.
    /// </summary>
    private static readonly string iPhone17 = "iPhone 17";
    private static readonly string iPhoneAir = "iPhone Air";
    
    public const string JabberIDParameterKey = "JabberIDParameterKey";
    
    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;
    
    private readonly IConnectOnLaunchManager _connectOnLaunchManager;
    private readonly IStartFlowManager _startFlowManager;
    private readonly IIntroductionSheetManager _introductionSheetManager;
    private readonly ISnackbarManager _snackbarManager;
    private readonly InitialPermissionRequester _permissionRequester;
    private readonly IFeedbackManager _feedbackManager;
    private readonly IRepository _repository;
    private readonly IProductDiscoveryManager _productDiscoveryManager;
    /// <summary>
    /// This field is not readonly because OnLoadAsync builds a new helper on every load for
    /// whatever Product is current at that moment.
    /// </summary>
    private IxnerenNotificationHelper _ixnerenNotificationHelper;
    private readonly INewProductInHomeManager _newProductInHomeManager;
    /// <summary>
    /// Loaded and unloaded with the page's lifecycle using ProductManager.SelectedProduct;
    /// DetermineIfProductIsReachable starts its ownership flow whenever the product is connected.
    /// </summary>
    private readonly CombinedPOOPageHandler _pooHandler;
    private readonly IDeviceInfoProvider _deviceInfoProvider;
    private readonly Lazy<ISheetManager> _sheetManager;
    private readonly IABToggleManager _abToggleManager;
    private readonly IDialogManager _dialogManager;
    private readonly IDialogService _dialogService;

    
    /// <summary>
    /// Starts as true, so the page treats the product as reachable until the first
    /// DetermineIfProductIsReachable call has run.
    /// </summary>
    private bool _isProductReachable = true;
    
    private bool _isMicrophoneMuted;
    private bool _areAllGesturesDisabled;
    /// <summary>
    /// Every SetProduct cancels this source and replaces it. A slow InitProductAsync for an earlier
    /// product then sees its token cancelled and stops before it adds tiles.
    /// </summary>
    private CancellationTokenSource _productInitCancellationSource = new CancellationTokenSource();
    /// <summary>
    /// Holds the tile configurations that are currently on screen. TilesChanged compares against it
    /// so that a reload does not rebuild identical tiles. It starts empty.
    /// </summary>
    private IEnumerable<ProductControlTileConfiguration> _currentShownTiles = new List<ProductControlTileConfiguration>();
    private bool _showRelovedBadge;
    /// <summary>
    /// Created by the subscription in OnLoadAsync and disposed in OnUnloadAsync, so tile reloads
    /// are only handled while the page is loaded.
    /// </summary>
    private IDisposable _reloadDisposeable;

    /// <summary>
    /// Starts as null; Product reads its Value and SetProduct pushes each new product through
    /// OnNext. Because it is a BehaviorSubject, a new subscriber first receives the product that is
    /// current at that moment.
    /// </summary>
    public BehaviorSubject<IProduct> SelectedProductBehavior { get; } = new(null);

    /// <summary>
    /// Filled by InitProductAsync and rebuilt by OnReloadBehavior when the tile set changes.
    /// </summary>
    public ObservableCollection<ProductControlTileBaseViewModel> Tiles { get; } = new();

    /// <summary>
    /// Filled only during InitProductAsync; a tile reload leaves the links unchanged.
    /// </summary>
    public ObservableCollection<IProductControlActionBase> Links { get; } = new();

    /// <summary>
    /// Drives HasMiniPlayer, HasTabbar and UseBottomSafeArea directly, and FullScreenPage inverted.
    /// Setting it to false therefore turns the page into a full-screen page without a tab bar.
    /// </summary>
    public bool PageUsesBottomSafeArea { get; set; } = true;

    /// <summary>
    /// Stores the dependencies and builds the POO handler, the permission requester and three info
    /// controllers. The audio source controller gets a command that re-raises
    /// ShouldShowMicrophoneIndicator whenever the audio source updates.
    /// </summary>
    public ProductControlPageModel(IAppManagers appManagers,
                                   IAppServices appServices,
                                   IFeedbackManager feedbackManager,
                                   IRepository repository,
                                   IIntroductionSheetManager introductionSheetManager,
                                   ICaseManager caseManager,
                                   IPermissionManager permissionManager,
                                   INetworkPlatformAdapter networkPlatformAdapter,
                                   IDialogManager dialogManager,
                                   IDialogService dialogService,
                                   Lazy<ISheetManager> sheetManager,
                                   ISnackbarManager snackbarManager,
                                   IProductDiscoveryManager productDiscoveryManager,
                                   INewProductInHomeManager newProductInHomeManager,
                                   IConnectOnLaunchManager connectOnLaunchManager,
                                   ITinyMessengerHub tinyMessengerHub,
                                   Lazy<IProductSetupInitializer> setupInitializer,
                                   IStartFlowManager startFlowManager,
                                   IDeviceInfoProvider deviceInfoProvider,
                                   IABToggleManager abToggleManager,
                                   ISyrotecDialogManager syrotecDialogManager)
    {
        _appManagers = appManagers;
        _appServices = appServices;
        _feedbackManager = feedbackManager;
        _repository = repository;
        _introductionSheetManager = introductionSheetManager;
        _dialogManager = dialogManager;
        _dialogService = dialogService;
        _snackbarManager = snackbarManager;
        _productDiscoveryManager = productDiscoveryManager;
        _newProductInHomeManager = newProductInHomeManager;
        // The same manager is kept both as a public property and as a private field, and the code
        // below uses both.
        ConnectOnLaunchManager = connectOnLaunchManager;
        _connectOnLaunchManager = connectOnLaunchManager;
        _startFlowManager = startFlowManager;
        _deviceInfoProvider = deviceInfoProvider;
        _sheetManager = sheetManager;
        _abToggleManager = abToggleManager;
        _pooHandler = new CombinedPOOPageHandler(setupInitializer);
        _permissionRequester = new InitialPermissionRequester(appServices, appManagers, permissionManager);
        
        BatteryInfoController = new AppPageAndProductControlRalvinexBatteryInfoController(sheetManager, caseManager, syrotecDialogManager);
        AudioSourceInfoController = new AppPageAndProductControlAudioSourceController(sheetManager, tinyMessengerHub)
        {
            AudioSourceUpdatedCommand = new RelayCommand(AudioSourceUpdated)
        };
        ConnectivityInfoController = new AppPageAndProductControlConnectivityController(appManagers, dialogManager, networkPlatformAdapter);
    }

    public override bool HasMiniPlayer => PageUsesBottomSafeArea;

    public override bool HasTabbar => PageUsesBottomSafeArea;

    public override bool UseBottomSafeArea => PageUsesBottomSafeArea;

    public override bool FullScreenPage => !PageUsesBottomSafeArea;

    public IProduct Product => SelectedProductBehavior.Value;

    public AppPageAndProductControlRalvinexBatteryInfoController BatteryInfoController { get; }
    
    public AppPageAndProductControlAudioSourceController AudioSourceInfoController { get; }
    
    public AppPageAndProductControlConnectivityController ConnectivityInfoController { get; }

    public ISheetManager SheetManager => _sheetManager.Value;

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Hide;

    public bool ShowRelovedBadge
    {
        get => _showRelovedBadge;
        private set => Set(ref _showRelovedBadge, value);
    }

    public bool IsMicrophoneMuted
    {
        get => _isMicrophoneMuted;
        private set => Set(ref _isMicrophoneMuted, value);
    }

    public bool AreAllGesturesDisabled
    {
        get => _areAllGesturesDisabled;
        private set => Set(ref _areAllGesturesDisabled, value);
    }

    /// <summary>
    /// The setter also shows or hides the battery indicator, so battery info disappears whenever
    /// the product is considered unreachable.
    /// </summary>
    public bool IsProductReachable
    {
        get => _isProductReachable;
        set
        {
            Set(ref _isProductReachable, value);
            BatteryInfoController.UiBatteryInfoVm.IsVisible = _isProductReachable;
        }
    }

    /// <summary>
    /// All three conditions must hold. The product must be reachable, its type must report the
    /// microphone-button-for-show capability, and the audio controller must report a call. Change
    /// notification comes only from AudioSourceUpdated.
    /// </summary>
    public bool ShouldShowMicrophoneIndicator => Product?.IsReachable == true &&
                                                 Product?.ProductType.Capabilities.PortableAudioCapabilities.HasMicrophoneButtonJustForShow == true &&
                                                 AudioSourceInfoController.IsInCall;

    /// <summary>
    /// When true, load and unload skip the selected-product and Bluetooth subscriptions as well as
    /// SetSelectedProduct. The product then has to arrive through SetProduct before the page loads.
    /// </summary>
    protected bool IsForcedProduct { get; set; }

    /// <summary>
    /// A signed-out user gets only the base load. Every subscription, controller load and
    /// background task below is skipped for that user.
    /// </summary>
    protected override async Task OnLoadAsync()
    {
        if (!_appManagers.Authentication.IsSignedIn())
        {
            await base.OnLoadAsync();
            return;
        }
        
        // The POO handler is loaded before reachability is determined, so the ownership flow
        // started from DetermineIfProductIsReachable has it ready.
        _pooHandler.Load(_appManagers.ProductManager.SelectedProduct);
        DetermineIfProductIsReachable();
        BatteryInfoController.PageLoad();
        AudioSourceInfoController.PageLoad();
        ConnectivityInfoController.PageLoad();
        
        _connectOnLaunchManager.PauseConnectInTheBackground = false;
        ConnectOnLaunchManager.SyrotecProductOnAccountButNotInPairingMode += OnSyrotecProductOnAccountButNotInPairingModeChanged;

        if (!IsForcedProduct)
        {
            _appManagers.ProductManager.SelectedControlProductChanged += ProductManager_SelectedProductChanged;
            _appManagers.BluetoothManager.IsBluetoothTurnedOnChanged += BluetoothManager_IsBluetoothTurnedOnChanged;

            SetSelectedProduct();
        }

        // Created after SetSelectedProduct so that it captures the product just chosen rather than
        // the one from an earlier load.
        _ixnerenNotificationHelper = new IxnerenNotificationHelper(Product, _appServices, _appManagers, _repository, _snackbarManager);

        if (Product != null)
        {
            // Removing the handler before adding it keeps repeated page loads from stacking
            // handlers on the same product.
            Product.IsReachableChanged -= OnProductReachableChanged;
            Product.IsReachableChanged += OnProductReachableChanged;
        }

        if (Product is IBaldwinProduct baldwinProduct)
        {
            if (baldwinProduct.Microphone is { } microphone)
            {
                microphone.MicrophoneInfoChanged -= OnMicrophoneInfoChanged;
                microphone.MicrophoneInfoChanged += OnMicrophoneInfoChanged;
            }
        }

        // The introduction sheet check waits one second and is not awaited, so page loading
        // continues without it.
        BackgroundTask.RunNonBlocking(Task.Delay(1000).ContinueWith(_ => _introductionSheetManager.DetermineIntroductionSheet()));

        // We don't want this to run every time when the user pushes this page onto the stack; some time should go by
        // since it was first set. This is also OK, because if the user already had the product, they don't need to see
        // the suggest this because its certain they were shown it in "setup-migration".
        BackgroundTask.RunNonBlocking(Task.Delay(10000).ContinueWith(_ => _permissionRequester.FireAndForgetRequestAppPermissionsIfNeeded()),
                                      ex =>
                                      {
                                          _logger.Error(ex, $"Error when running delayed initializing : {ex.Message}");
                                      });

        // OnReloadBehavior ignores false values, so only true emissions lead to a tile
        // recomputation.
        _reloadDisposeable = _appManagers.ProductControlManager.ShouldReloadTilesBehavior.Subscribe(OnReloadBehavior);

        BackgroundTask.RunNonBlocking(ConnectSimulationProductIfNeededAsync());

        // Awaited, unlike the surrounding work, so AreAllGesturesDisabled is settled before the
        // base load completes.
        await CheckIfAllGesturesAreLocked();

        BackgroundTask.RunNonBlocking(CheckIfShouldRequestFeedbackAsync());

        BackgroundTask.RunNonBlocking(_ixnerenNotificationHelper.CheckForIxnerenNotificationAsync(),
                                      ex => _logger.Error(ex, "Something went wrong while checking for ixneren " +
                                                              "notification"));
        
        BackgroundTask.RunNonBlocking(_productDiscoveryManager.StartDiscoveryInBackgroundIfNeededAsync(),
                                      ex => _logger.Error(ex, "Could not start discoveries"));

        // Marked active only while the page is loaded; OnUnloadAsync sets it back to false before
        // anything else.
        _newProductInHomeManager.IsActive = true;
        BackgroundTask.RunNonBlocking(_newProductInHomeManager.SearchForNewProductsSoonAsync(),
                                      _ => _logger.Error("Failed to start lookip for new products in home"));
        
        _startFlowManager.OnBootReadyForNavigation();

        await base.OnLoadAsync();
    }

    public IConnectOnLaunchManager ConnectOnLaunchManager { get; }

    /// <summary>
    /// Reverses OnLoadAsync. Removing a handler that was never attached (for example after a
    /// signed-out load) has no effect on a C# event, so this runs unconditionally.
    /// </summary>
    protected override Task OnUnloadAsync()
    {
        _newProductInHomeManager.IsActive = false;
        _pooHandler.Unload(_appManagers.ProductManager.SelectedProduct);
        BatteryInfoController.PageUnload();
        AudioSourceInfoController.PageUnload();
        ConnectivityInfoController.PageUnload();

        // Hides any shown snackbar, such as the feedback prompt, so it does not stay visible after
        // the page unloads.
        DismissNotification();

        ConnectOnLaunchManager.SyrotecProductOnAccountButNotInPairingMode -= OnSyrotecProductOnAccountButNotInPairingModeChanged;

        if (!IsForcedProduct)
        {
            _appManagers.ProductManager.SelectedControlProductChanged -= ProductManager_SelectedProductChanged;
            _appManagers.BluetoothManager.IsBluetoothTurnedOnChanged -= BluetoothManager_IsBluetoothTurnedOnChanged;
        }

        if (Product != null)
        {
            Product.IsReachableChanged -= OnProductReachableChanged;
        }

        if (Product is IBaldwinProduct baldwinProduct)
        {
            if (baldwinProduct.Microphone is { } microphone)
            {
                microphone.MicrophoneInfoChanged -= OnMicrophoneInfoChanged;
            }
        }

        // The null-conditional covers an unload without an earlier signed-in load, in which case
        // no subscription was made.
        _reloadDisposeable?.Dispose();

        return base.OnUnloadAsync();
    }
    
    /// <summary>
    /// Three conditions must hold before the prompt appears. The device info must contain either
    /// model string, or the A/B toggle must be on. The product type must equal DH14, and
    /// VersionHelper.IsAtLeast261 must reject the OS version. When the prompt returns true, the
    /// support page opens through the default launcher.
    /// </summary>
    public async Task TemporaryH100iPhone17IssueDialog()
    {
        if (_deviceInfoProvider.GetDeviceInfoAsString().Contains(iPhone17, StringComparison.CurrentCultureIgnoreCase) || _deviceInfoProvider.GetDeviceInfoAsString().Contains(iPhoneAir, StringComparison.CurrentCultureIgnoreCase) || _abToggleManager.H100IphoneIssue.IsOn)
        {
            if (Product?.ProductType?.Equals(ProductTypeFactory.AllProducts.DH14) == true &&
                !VersionHelper.IsAtLeast261(_deviceInfoProvider.OSVersion))
            {
                if (await _dialogService.ShowPromptAsync("We are pleased to inform you that Apple released iOS 26.1 which introduces compatibility with Telvero H100.\n\nPlease visit our support site for more information.", "Telvero H100 connection to the app", "Support site", "Dismiss"))
                {
                    var supportPageUrl = new Uri("https://support.example/hc/en-us/articles/20651659644561-Important-news");
                    await Launcher.Default.OpenAsync(supportPageUrl);
                }
            }
        }
    }

    /// <summary>
    /// Passing the product that is already shown returns early, so a running initialization is not
    /// cancelled and the tiles are not cleared for nothing.
    /// </summary>
    protected void SetProduct(IProduct product)
    {
        if (product?.Equals(Product) == true)
        {
            // No reason to set the same product again
            return;
        }
        
        ShowRelovedBadge = product.ProductInfo.IsReloved;
        _productInitCancellationSource.Cancel();
        _productInitCancellationSource = new CancellationTokenSource();

        Tiles.Clear();
        Links.Clear();

        // Must run before OnNext below: CleanupEvents reads SelectedProductBehavior, which still
        // holds the old product here. Afterwards it would unhook the new product instead.
        CleanupEvents();

        _logger.Info($"Setting new product; {DeveloperProductHelper.GetDebuggingOwnerName(product)}");
        SelectedProductBehavior.OnNext(product);
        // Initialization runs without blocking and receives the fresh token. A later SetProduct
        // cancels it, and its failures are logged with the product's friendly name.
        BackgroundTask.RunNonBlocking(InitProductAsync(product, _productInitCancellationSource.Token),
                                      ex => _logger.Error(ex, $"Something went wrong while trying to init product " +
                                                              $"control screen for {product?.ProductInfo.FriendlyName}"));

        RaisePropertyChanged(nameof(Product));
    }

    /// <summary>
    /// Detaches reachability and microphone handlers from whatever product SelectedProductBehavior
    /// currently holds. With no product it does nothing.
    /// </summary>
    private void CleanupEvents()
    {
        if (SelectedProductBehavior.Value != null)
        {
            SelectedProductBehavior.Value.IsReachableChanged -= OnProductReachableChanged;

            if (SelectedProductBehavior.Value is IBaldwinProduct baldwinProduct)
            {
                if (baldwinProduct.Microphone is { } microphone)
                {
                    microphone.MicrophoneInfoChanged -= OnMicrophoneInfoChanged;
                }
            }
        }
    }

    /// <summary>
    /// The controllers are supplied before the null check, so they receive null as well. Everything
    /// after the check needs a real product.
    /// </summary>
    private async Task InitProductAsync(IProduct product, CancellationToken token)
    {
        BatteryInfoController.SupplyWithProduct(product);
        AudioSourceInfoController.SupplyWithProduct(product);
        ConnectivityInfoController.SupplyWithProduct(product);

        if (product == null) return;

        _appManagers.ProductControlManager.SetCurrentShownProduct(product.ProductInfo);
        // Marks the reload request as handled, because the tiles are about to be built from
        // scratch for this product.
        _appManagers.ProductControlManager.HasReloadedProductControlTiles();

        // This first mini player choice depends only on ShowOverrideCanBeSelected; SetOfflineState
        // at the end may overwrite it for unpaired or primary products.
        if (product.ProductType?.Capabilities.DranoLorCapabilities.ShowOverrideCanBeSelected == true)
        {
            OverlayView.Instance.OverlayViewModel.IsMiniPlayerVisible = false;
        }
        else
        {
            OverlayView.Instance.OverlayViewModel.IsMiniPlayerVisible = true;
        }

        product.IsReachableChanged += OnProductReachableChanged;

        var controlConfiguration = product.ProductControlConfigurations;

        var tilesToShow = await GetTilesToShow(controlConfiguration);

        // GetTilesToShow may await, and SetProduct may have been called again meanwhile. A
        // cancelled token stops here, before the shared Tiles and Links collections are touched.
        if (token.IsCancellationRequested) return;
        _currentShownTiles = tilesToShow;

        foreach (var tile in tilesToShow)
        {
            Tiles.Add(ProductControlTileHelper.GetTileViewModel(tile, product));
        }

        foreach (var link in controlConfiguration.Links)
        {
            Links.Add(ProductControlLinkHelper.GetLinkViewModel(link, product));
        }

        if (product is IBaldwinProduct baldwinProduct)
        {
            if (baldwinProduct.Microphone is { } microphone)
            {
                microphone.MicrophoneInfoChanged += OnMicrophoneInfoChanged;
                // Called once right away so that IsMicrophoneMuted matches the microphone's
                // current state before the first change event arrives.
                OnMicrophoneInfoChanged(this, microphone.CurrentMicrophoneInfo);
            }
        }
            
        SetOfflineState(product);
    }

    /// <summary>
    /// Prefers SelectedControlProduct and falls back to SelectedProduct, then looks for the entry
    /// with equal ProductInfo in AllNotSettingsOnlyProducts. When nothing matches, for example a
    /// settings-only product or no selection, the page keeps the product it already shows.
    /// </summary>
    private void SetSelectedProduct()
    {
        var selectedProduct = _appManagers.ProductManager.SelectedControlProduct ??
                              _appManagers.ProductManager.SelectedProduct;

        var notSettingsProduct = _appManagers.ProductManager.AllNotSettingsOnlyProducts.ToList()?
                                             .FirstOrDefault(p => p.ProductInfo.Equals(selectedProduct?.ProductInfo));

        if (notSettingsProduct != null)
        {
            SetProduct(notSettingsProduct);
        }
    }

    private void OnMicrophoneInfoChanged(object sender, MicrophoneInfo e)
    {
        // Null microphone info counts as not muted.
        IsMicrophoneMuted = e?.IsMuted == true;
    }

    /// <summary>
    /// Only portable products whose software version passes CanLockGestures are queried. For any
    /// other product AreAllGesturesDisabled keeps its previous value.
    /// </summary>
    private async Task CheckIfAllGesturesAreLocked()
    {
        if (Product is IPortableProduct portableProduct)
        {
            var minRequiredVersionPresent = portableProduct.ProductInfo.ProductSoftwareVersion();

            if (portableProduct.ProductType.Capabilities.PortableAudioCapabilities.CanLockGestures(minRequiredVersionPresent))
                AreAllGesturesDisabled = await portableProduct.GesturesLock.AreAllGesturesDisabledAsync();
        }
    }

    /// <summary>
    /// Prompts at most once per day for each serial. The preference key includes the serial and
    /// defaults to DateTime.MinValue, so the first check always passes. Example: a check at 09:00
    /// followed by a load at 08:59 the next day gives about 0.999 days, so it is skipped. The
    /// timestamp is saved before the feedback manager is asked, so a negative or failed answer
    /// still waits a day.
    /// </summary>
    private async Task CheckIfShouldRequestFeedbackAsync()
    {
        if (Product != null && Product.ProductType.Capabilities.TypeCapabilities.SupportsNPSFeedbackInApp)
        {
            var key = $"LastRequestedNPSFeedback{Product.ProductInfo.Serial}";
            var lastDateRequested = _appServices.Storage.LoadPreference(key, DateTime.MinValue);

            if (DateTime.Now.Subtract(lastDateRequested).TotalDays >= 1)
            {
                _appServices.Storage.SavePreference(key, DateTime.Now);

                if (await _feedbackManager.GetShouldRequestNPSFeedbackAsync(Product.ProductInfo.Serial,
                                                                            VersionHelper.ConvertVersionToString(Product.ProductInfo.ProductSoftwareVersion(), 3)))
                {
                    var notificationVm = new AppSnackbarViewModel(FeatureResources.FeedbackNotificationTitle, true,
                                                                  Product.ProductInfo)
                    {
                        IsVisible = true
                    };

                    notificationVm.DescriptionTextVM.Text = FeatureResources.FeedbackNotificationDescription.SafeFormat(Product.FriendlyName);

                    notificationVm.PrimaryButtonViewModel.Text = FeatureResources.GeneralContinue;
                    // Continue dismisses the snackbar and then opens feedback for the product's
                    // JabberId; Dismiss only hides it.
                    notificationVm.PrimaryButtonViewModel.Command = new RelayCommand(NavigateToFeedback);

                    notificationVm.SecondaryButtonViewModel.Text = FeatureResources.GeneralDismiss;
                    notificationVm.SecondaryButtonViewModel.Command = new RelayCommand(DismissNotification);

                    await _snackbarManager.DisplaySnackbarAsync(notificationVm);
                }
            }
        }
    }

    private void DismissNotification()
    {
        _snackbarManager.DismissCurrentlyShownSnackbar();
    }

    private void NavigateToFeedback()
    {
        DismissNotification();
        _appServices.Navigation.NavigateToProductFeedbackPage(Product?.ProductInfo.JabberId);
    }

    /// <summary>
    /// Uses the product carried by the event rather than the page's Product. Events without a
    /// product are ignored.
    /// </summary>
    private void OnProductReachableChanged(object sender, ProductEventArgs e)
    {
        if (e.Product != null)
        {
            SetOfflineState(e.Product);
            CheckIfShouldReloadTiles(e.Product);
        }
    }
    
    /// <summary>
    /// Only a connected CA44 product triggers this. It reuses the reload path, which rebuilds the
    /// tiles only if the computed set differs from the one on screen.
    /// </summary>
    private void CheckIfShouldReloadTiles(IProduct product)
    {
        if ((product.ConnectionManager?.IsConnected ?? false) && product.ProductType == ProductTypeFactory.AllProducts.CA44)
        {
            OnReloadBehavior(true);
        }
    }

    /// <summary>
    /// The pattern matches a product that is not in a pair or one that is primary; a null product
    /// matches neither. The mini player update is posted to the main thread, because reachability
    /// events can arrive on other threads.
    /// </summary>
    private void SetOfflineState(IProduct product)
    {
        DetermineIfProductIsReachable();

        if (product?.ProductInfo is { IsInPair: false } or { IsPrimary: true })
        {
            var isContentAware = product.ProductType.Capabilities.DranoLorCapabilities.IsContentAware(product.ProductInfo);
            MainThread.BeginInvokeOnMainThread(() => { OverlayView.Instance.OverlayViewModel.IsMiniPlayerVisible = IsProductReachable && isContentAware; });
        }
    }

    private void BluetoothManager_IsBluetoothTurnedOnChanged(object sender, EventArgs e)
    {
        DetermineIfProductIsReachable();
    }

    /// <summary>
    /// Prefers the manager's SelectedControlProduct over the product carried by the event, and
    /// ignores a null result. SetProduct then ignores a product that equals the current one.
    /// </summary>
    private async void ProductManager_SelectedProductChanged(object sender, EventArg<IProduct> selectedProduct)
    {
        var product = _appManagers.ProductManager.SelectedControlProduct ?? selectedProduct.Data;
        if (product != null)
        {
            SetProduct(product);
        }
    }

    /// <summary>
    /// Marks the reload as handled and then recomputes the tiles for the current Product. They are
    /// rebuilt only when the sequence differs from _currentShownTiles. Example: the same
    /// configurations in the same order leave Tiles untouched, while a reordering rebuilds all of
    /// them. Links are never rebuilt here.
    /// </summary>
    private async void OnReloadBehavior(bool shouldReload)
    {
        if (!shouldReload) return;

        _appManagers.ProductControlManager.HasReloadedProductControlTiles();

        if (Product != null)
        {
            var controlConfiguration = Product.ProductControlConfigurations;
            var tilesToShow = await GetTilesToShow(controlConfiguration);

            if (TilesChanged(tilesToShow))
            {
                _currentShownTiles = tilesToShow;

                Tiles.Clear();

                foreach (var tile in tilesToShow)
                {
                    Tiles.Add(ProductControlTileHelper.GetTileViewModel(tile, Product));
                }
            }
        }
    }

    private async Task ConnectSimulationProductIfNeededAsync()
    {
    }

    /// <summary>
    /// A product counts as reachable only when its connection manager reports IsConnected as true.
    /// A null product or a null connection manager therefore gives false, and a Bluetooth change
    /// simply reruns this check.
    /// </summary>
    private void DetermineIfProductIsReachable()
    {
        var reachabilityDeterminedFrom = Product?.ConnectionManager?.IsConnected == true;

        IsProductReachable = reachabilityDeterminedFrom;
        // A reachable product that asks for proof of ownership gets the ownership flow (the handler loaded with the page).
        if (reachabilityDeterminedFrom) BackgroundTask.RunNonBlocking(_pooHandler.RunOwnershipFlowIfNeededAsync(Product), true);

        _logger.Info($"Determine product connectivity; name=[{(Product is { } product ? DeveloperProductHelper.GetDebuggingOwnerName(product, defaultValue: "unknown") : null)}]: isConnected={reachabilityDeterminedFrom}");
    }

    /// <summary>
    /// Tied to the audio source controller's update command, because the indicator depends on its
    /// IsInCall value.
    /// </summary>
    private void AudioSourceUpdated() => RaisePropertyChanged(nameof(ShouldShowMicrophoneIndicator));

    /// <summary>
    /// A dialog is shown only when the event reports NotInPairingMode and the product has a
    /// friendly name, which also fills the title and description. Okay dismisses it. As an async
    /// void handler, it catches and logs errors instead of letting them escape.
    /// </summary>
    private async void OnSyrotecProductOnAccountButNotInPairingModeChanged(object sender, SyrotecPairingModeEventArgs eventArgs)
    {
        try
        {
            if (eventArgs != null && eventArgs.NotInPairingMode)
            {
                if (eventArgs.Product?.FriendlyName is { } syrotecDeviceName)
                {
                    var dialogViewModel = new HeroDialogViewModel(FeatureResources.GeneralNotInPairingMode.SafeFormat(syrotecDeviceName),
                                                                  FeatureResources.GeneralNotInPairingModeDescription.SafeFormat(syrotecDeviceName))
                    {
                        SecondaryButtonViewModel =
                        {
                            Text = FeatureResources.GeneralOkay,
                            Command = new RelayCommand(() => { _dialogManager.DismissAsync(); })
                        }
                    };

                    await _dialogManager.DisplayHeroNofiticationAsDialogAsync(dialogViewModel);
                }
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failed to show pairing mode dialog for {eventArgs.Product.FriendlyName ?? "Syrotec Product"}");
        }
    }
    
    /// <summary>
    /// Falls back in three steps: first a matching conditional tile set, then the configuration's
    /// ConditionalTileFunc, then the fixed Tiles. Example: with no matching set and no function,
    /// configuration.Tiles is returned. It reads the page's Product, which SetProduct has already
    /// published before InitProductAsync calls this.
    /// </summary>
    private async Task<IEnumerable<ProductControlTileConfiguration>?> GetTilesToShow(ProductControlConfiguration configuration)
    {
        var configSet = await ProductControlTileSet.GetConditionalTileSetAsync(Product, configuration.ConditionalTileSets);
        var tilesToShow = configSet?.Tiles;
        
        if (tilesToShow == null && configuration.ConditionalTileFunc != null && Product != null)
        {
            tilesToShow = await configuration.ConditionalTileFunc(Product);
        }

        return tilesToShow ?? configuration.Tiles;
    }

    /// <summary>
    /// SequenceEqual compares element by element in order, so the same tiles in a different order
    /// count as changed.
    /// </summary>
    private bool TilesChanged(IEnumerable<ProductControlTileConfiguration> tiles)
    {
        return !tiles.SequenceEqual(_currentShownTiles);
    }
}
