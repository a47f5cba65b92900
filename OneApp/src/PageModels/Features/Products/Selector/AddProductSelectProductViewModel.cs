/*
 * Builds the product picker page: on first load it fills a sectioned list with public product
 * setups grouped by category, then subscribes to discovery events so that nearby found products
 * not yet on the account appear in a section inserted at the top. The first found product becomes
 * HeaderProduct and the rest go into _featuredProducts, sorted by title, with _emptyPlaceHolder
 * padding a lone entry. Tapping any cell passes through permission and prerequisite checks, then
 * starts setup directly, opens a candidate sheet, opens a settings sheet, or falls back to generic
 * setup. Discovery subscriptions added on load are removed on unload, so each load must subscribe
 * again.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Cache;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Application.Services;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Navigation;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Menus;
using OneApp.Core.Models.Product;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Device;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace OneApp.PageModels.Features.Products.Selector;
using ProductSetup = OneApp.Core.Models.Product.ProductSetup;

public class AddProductSelectProductViewModel : OneApp.Layouts.Archetypes.ListArchetypeViewModel
{
    /// <summary>
    /// Static, so one logger is shared by every instance of this page model.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AddProductSelectProductViewModel));

    private readonly IBuildTypeManager _buildTypeManager;
    private readonly IProductLocator _productLocator;
    private readonly IProductSetupInitializer _productSetupInitializer;
    private readonly IExternalAppService _externalAppService;
    private readonly IReleaseInformationListCache _releaseInformationCache;
    private readonly ISetupPrerequisitesVerifier _setupPrerequisitesVerifier;
    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;
    private readonly IProductDiscoveryManager _productDiscoveryManager;
    private readonly ISheetManager _sheetManager;
    private readonly IPermissionManager _permissionManager;
    private readonly InitialPermissionRequester _permissionRequester;
    private readonly IDialogManager _dialogManager;

    /// <summary>
    /// Nearby section. It is attached to the grouped list only while it holds at least one real
    /// product; HeaderProduct is kept out of it.
    /// </summary>
    private readonly GroupedActionCellsViewModel _featuredProducts = new(FeatureResources.ProductSelectorNearbyTag, new List<ActionCellBaseViewModel>());
    private readonly List<ProductSetup> _productSetups = new();
    /// <summary>
    /// Filler cell added only when the section holds exactly one real product; CheckProductsShown
    /// adds and removes it.
    /// </summary>
    private readonly AddProductCellViewModel _emptyPlaceHolder = new();

    /// <summary>
    /// The first found product is shown here instead of in _featuredProducts.
    /// </summary>
    private AddProductCellViewModel? _headerProduct;
    /// <summary>
    /// Guards one-time list construction; later loads only resubscribe and restart discovery.
    /// </summary>
    private bool _productListCreated;
    /// <summary>
    /// Set after the first permission request for a user with no products, so that request fires at
    /// most once per instance and later calls run the real permission check.
    /// </summary>
    private bool _builtInPermissionsCheckPassed;

    /// <summary>
    /// Stores dependencies and builds the permission requester from the same services. Right
    /// navigation starts empty and gets items only when the developer toolbox is active.
    /// </summary>
    public AddProductSelectProductViewModel(IBuildTypeManager buildTypeManager,
                                            IProductLocator productLocator,
                                            IProductSetupInitializer productSetupInitializer,
                                            IExternalAppService externalAppService,
                                            IReleaseInformationListCache releaseInformationCache,
                                            ISetupPrerequisitesVerifier setupPrerequisitesVerifier,
                                            IAppServices appServices,
                                            IAppManagers appManagers,
                                            IProductDiscoveryManager productDiscoveryManager,
                                            ISheetManager sheetManager,
                                            IPermissionManager permissionManager,
                                            IDialogManager dialogManager)
    {
        PageTitle = FeatureResources.PageTitleSetupSelector;
        _buildTypeManager = buildTypeManager;
        _productLocator = productLocator;
        _productSetupInitializer = productSetupInitializer;
        _externalAppService = externalAppService;
        _releaseInformationCache = releaseInformationCache;
        _setupPrerequisitesVerifier = setupPrerequisitesVerifier;
        _appServices = appServices;
        _appManagers = appManagers;
        _dialogManager = dialogManager;
        _permissionRequester = new InitialPermissionRequester(appServices, appManagers, permissionManager);
        _productDiscoveryManager = productDiscoveryManager;
        _sheetManager = sheetManager;
        _permissionManager = permissionManager;
        RightNavigationItems = new List<NavigationItem>();
        ListArchetypeType = ListArchetypeTypesEnum.Sectioned;

        DeveloperToolbox = new AddProductSelectProductDeveloperToolbox();

        if (DeveloperToolbox.IsDeveloping)
        {
            DeveloperToolbox.FilteredProductsCommand = new RelayCommand<List<ProductSetup>>(FilteredProducts);
            RightNavigationItems.AddRange(DeveloperToolbox.RightNavigationItems);
        }
    }

    public override bool UseBigTitle => true;

    public AddProductSelectProductDeveloperToolbox DeveloperToolbox { get; }

    public AddProductCellViewModel? HeaderProduct
    {
        get => _headerProduct;
        set => Set(ref _headerProduct, value);
    }

    /// <summary>
    /// Replays BLE products found before going to the background through the normal found handler;
    /// products that already have a cell are skipped there. Discovery is then restarted.
    /// </summary>
    public async Task ReturningFromBackgroundIOSAsync()
    {
        foreach (var discoveredBleProduct in _productDiscoveryManager.DiscoveredBleProductsNotOnAccount)
        {
            //Re populate the already found products.
            OnFoundProduct(this, discoveredBleProduct);
        }
        await _productDiscoveryManager.StartOrRestartDiscoveryAsync();
    }

    /// <summary>
    /// On first load the list is built inside a loading scope and discovery starts after a
    /// one-second delay. Later loads skip the rebuild and resubscribe without delay. The permission
    /// result is ignored here; the call runs for its side effect of requesting permissions or
    /// showing the settings dialog.
    /// </summary>
    protected override async Task OnDerivedLoadAsync()
    {
        DeveloperToolbox.Load();

        if (_productListCreated)
        {
            // Handlers were removed in OnDerivedUnloadAsync, so they must be attached again on
            // every return to the page.
            await StartProductDiscovery(false);
            return;
        }

        _productListCreated = true;

        using (PageLoader.CreateLoadingScope())
        {
            // Start setting up the product list if needed.
            GroupedList = await SetupProductListAsync();

            await StartProductDiscovery(true);
        }

        await EvaluatePermissionsForScanningForProductsAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        DeveloperToolbox.Unload();
        // Pairs with the += in StartProductDiscovery; without it each reload would add another
        // subscription and each discovery event would be handled several times.
        _productDiscoveryManager.FoundProduct -= OnFoundProduct;
        _productDiscoveryManager.LostProduct -= OnProductLost;

        _appManagers.NotificationManager.HideNotification();
        return base.OnDerivedUnloadAsync();
    }

    private async Task StartProductDiscovery(bool delayed)
    {
        if (delayed)
        {
            await Task.Delay(TimeSpan.FromSeconds(1));
        }

        // Subscribing before starting discovery ensures events raised by this run reach the
        // handlers.
        _productDiscoveryManager.FoundProduct += OnFoundProduct;
        _productDiscoveryManager.LostProduct += OnProductLost;
        await _productDiscoveryManager.StartOrRestartDiscoveryAsync();
    }

    private async Task<GroupListObservableCollection> SetupProductListAsync()
    {
        // The cache must be initialized before Get is called below.
        await _releaseInformationCache.InitializeAsync();

        _featuredProducts.Clear();

        List<ProductSetup> productSetups = ProductTypeFactory.GetAllProductSetups().ToList();

        foreach (var productSetup in productSetups)
        {
            if (productSetup is not null)
            {
                // A missing entry gives null and counts as not public. Example: no release info in
                // a release build gives IsPublic false, and GroupListOfProducts drops that setup.
                ReleaseInformation? info = _releaseInformationCache.Get(productSetup.ProductType.CloudId);

                productSetup.IsPublic = info?.IsPublic == true || _buildTypeManager.IsAppCenterOrDebug;
            }
        }

        // The developer filter gets every setup, including non-public ones; FilteredProducts
        // regroups from whatever it selects.
        DeveloperToolbox.Filter.SupplyWithAllItems(productSetups);

        return GroupListOfProducts(productSetups);
    }

    /// <summary>
    /// Category sections are ordered by descending enum value of ProductCategory. Products found
    /// earlier are then seeded into the nearby section of this new collection, not into
    /// GroupedList.
    /// </summary>
    private GroupListObservableCollection GroupListOfProducts(List<ProductSetup> productSetups)
    {
        var productSections = productSetups.Where(x => x.IsPublic)
                                                            .GroupBy(x => x.ProductCategory)
                                                            .OrderByDescending(g => g.Key)
                                                            .Select(x => ConstructGroupedActionCellsViewModel(x.Key, x));

        var groupedList = new GroupListObservableCollection(productSections);



        _productDiscoveryManager.FoundProductsNotOnAccount
                                           .GroupBy(p => p.Serial)
                                           .Select(g => g.First())
                                           .OrderBy(p => p.FriendlyName ?? ProductTypeFactory.GetProductTypeByFoundProduct(p).Setup?.DisplayName)
                                           .ForEach(p => InsertIfNotAlreadyContained(groupedList, p));

        return groupedList;
    }

    /// <summary>
    /// Discovery may raise this off the UI thread; the bound collections are changed on the main
    /// thread. Any exception thrown by the call is logged rather than returned to the event source.
    /// </summary>
    private void OnFoundProduct(object sender, IFoundProduct product)
    {
        if (product is not null)
        {
            try
            {
                UiContext.InvokeOnMainThread(() => InsertIfNotAlreadyContained(GroupedList, product));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Unable to insert product");
            }
        }
    }

    private void OnProductLost(object sender, IFoundProduct product)
    {
        if (product is not null)
        {
            // Same marshalling as OnFoundProduct, but without exception handling.
            UiContext.InvokeOnMainThread(() => DeleteIfAlreadyContained(GroupedList, product));
        }
    }

    /// <summary>
    /// Command handler. It stops silently when permissions are missing, because the permission
    /// check has already requested them or shown the dialog, or when setup prerequisites fail.
    /// </summary>
    private async void OnItemClicked(AddProductCellViewModel vm)
    {
        if (await EvaluatePermissionsForScanningForProductsAsync())
        {
            if (await _setupPrerequisitesVerifier.CheckSetupPrerequisitesAsync(vm.ProductType))
            {
                await OnOpenSheetOrSetupAsync(vm.ProductSetup, vm.Title);
            }
        }
    }

    /// <summary>
    /// Each "is var" pattern always matches and only introduces a name. skipSheetCount is 1 in
    /// release builds and 0 in AppCenter or debug builds. Release with one candidate, or one
    /// candidate whose FriendlyName equals the title, sets up that product directly. Otherwise a
    /// sheet opens if there are more candidates than skipSheetCount. Example: release with three
    /// candidates, two of them name matches, shows a sheet listing the two. With no candidates,
    /// Dory products get a settings sheet and all others get generic setup.
    /// </summary>
    private async Task OnOpenSheetOrSetupAsync(ProductSetup productSetup, string? productTitle = null)
    {
        string? title = productTitle;

        if (_productLocator.FindSetupCandidates(productSetup) is var candidates)
        {
            if (candidates.Where(x => x.FriendlyName == title) is var namebaseCandidates)
            {
                if (namebaseCandidates.ToList() is var namebaseCandidateList)
                {
                    if (_buildTypeManager.IsAppCenterOrDebug is var isDebugOrAppCenter)
                    {
                        // Debug builds never take the direct path and open the sheet even for a
                        // single candidate.
                        var skipSheetCount = !isDebugOrAppCenter ? 1 : 0;

                        if ((candidates.Count == 1 || namebaseCandidateList.Count == 1) && !isDebugOrAppCenter)
                        {
                            var productSetupCandidate = candidates.Count == 1 ? candidates.First() : namebaseCandidateList.First();

                            await SetupProductAsync(productSetupCandidate, productSetup);
                        }
                        else if (candidates.Count > skipSheetCount)
                        {
                            // Name matches are preferred only when they alone exceed
                            // skipSheetCount. Example: release with two candidates and no name
                            // match shows both candidates.
                            var productListToRender = namebaseCandidateList.Count > skipSheetCount ? namebaseCandidateList : candidates;

                            // The sheet's command goes through the command-bound overload, which
                            // derives the setup from the chosen product instead of reusing
                            // productSetup.
                            await _sheetManager.DisplayProductSetupSelectorSheetAsync(productSetup, new RelayCommand<IFoundProduct>(SetupProductAsync), productListToRender);
                        }
                        else
                        {
                            if (productSetup?.ProductType?.ProductSoftware == ProductSoftware.Dory)
                            {
                                var actions = new Dictionary<string, ICommand>
                                {
                                        {FeatureResources.SettingsTitle, new RelayCommand(OpenSettings) },
                                };

                                var sheetTitle = FeatureResources.LegacySetupSheetTitle.SafeFormat(productSetup.ProductType.FamilyName);
                                var description = FeatureResources.LegacySetupSheetDescription.SafeFormat(productSetup.ProductType.FamilyName);
                                await _sheetManager.DisplayNavigationSheetAsync(new NavigationSheetModel(sheetTitle, description, actions));
                            }
                            else
                            {
                                await _productSetupInitializer.InitializeProductSetupAsync(productSetup);
                            }
                        }

                    }
                }
            }
        }
    }


    /// <summary>
    /// Command-bound entry. It resolves the setup from the found product's type before delegating.
    /// </summary>
    private async void SetupProductAsync(IFoundProduct foundProduct)
    {
        if (foundProduct is not null)
        {
            var productType = ProductTypeFactory.GetProductTypeByFoundProduct(foundProduct);
            await SetupProductAsync(foundProduct, productType.Setup);
        }
    }

    /// <summary>
    /// The serial comes from the product, or else is extracted from its friendly name. If it
    /// matches a product already on the account, re-setup is started for that product. An empty or
    /// unmatched serial always starts a new setup from the selector.
    /// </summary>
    private async Task SetupProductAsync(IFoundProduct product, ProductSetup setup)
    {
        if (product is not null)
        {
            var serialNumber = product.Serial ?? SerialExtractor.GetSerialNumberFrom(product.FriendlyName);

            if (!string.IsNullOrEmpty(serialNumber) && _appManagers.ProductList.Products.FirstOrDefault(p => p.ProductInfo?.Serial == serialNumber) is { } productInfo)
            {
                await _productSetupInitializer.InitializeProductReSetupAsync(productInfo.ProductInfo);
            }
            else
            {
                await _productSetupInitializer.InitializeProductSetupAsync(product, SetupStartType.Selector, setup: setup);
            }
        }
    }

    private void OpenSettings()
    {
        _externalAppService.OpenAppSettings();
    }

    /// <summary>
    /// Products already on the account are ignored. If no header exists, the product becomes the
    /// header; a product equal to the header is ignored. A product that already has a cell is also
    /// ignored. Otherwise the cell is inserted in ordinal title order.
    /// </summary>
    private void InsertIfNotAlreadyContained(GroupListObservableCollection<ActionCellBaseViewModel> groupedList, IFoundProduct product)
    {
        if (_appManagers.ProductList.ResolveBySerialNumber(product.Serial) is not null)
        {
            _logger.Debug(() => "The product is already added to our list of products");
            return;
        }

        if (HeaderProduct?.Equals(product) == true || HeaderProduct == null)
        {
            // When the header already equals this product, ??= leaves it unchanged. The section is
            // not refreshed, because the header does not count toward it.
            HeaderProduct ??= ConstructAddProductCellViewModel(product, true);
            return;
        }
        else if (FindProductCellViewModel(product) is not null)
        {
            return;
        }

        var productCellViewModel = ConstructAddProductCellViewModel(product, true);
        var comparer = new StringExpressionComparer<AddProductCellViewModel>(c => c.Title, StringComparison.Ordinal);
        // BinarySearch runs on a copy sorted by title and returns the bitwise complement of the
        // insertion point when the title is absent. Example: titles A and C, inserting B, returns
        // ~1, so the cell is inserted at index 1. A non-negative index means the title already
        // exists, and nothing is inserted.
        var index = _featuredProducts.Cast<AddProductCellViewModel>().ToList().BinarySearch(productCellViewModel, comparer);

        if (index < 0)
        {
            _featuredProducts.Insert(~index, productCellViewModel);
            CheckProductsShown(groupedList);
        }
    }

    /// <summary>
    /// If the lost product was the header, the first remaining cell is promoted and taken out of
    /// the section. When the section is empty, the header becomes null.
    /// </summary>
    private void DeleteIfAlreadyContained(GroupListObservableCollection<ActionCellBaseViewModel> groupedList, IFoundProduct product)
    {
        if (FindProductCellViewModel(product) is { } item)
        {
            _featuredProducts.Remove(item);
        }

        if (HeaderProduct?.Equals(product) == true)
        {
            HeaderProduct = _featuredProducts.OfType<AddProductCellViewModel>().FirstOrDefault();
            _featuredProducts.Remove(HeaderProduct);
        }

        CheckProductsShown(groupedList);
    }

    private void CheckProductsShown(GroupListObservableCollection<ActionCellBaseViewModel> groupedList)
    {
        // Counts real products only. With 0 the section and the filler are removed. With 1 the
        // filler is appended as a second cell. With 2 or more the filler is dropped. A section
        // that was absent is then inserted at the top.
        var i = _featuredProducts.Count(p => p != _emptyPlaceHolder);

        if (i == 0)
        {
            groupedList.Remove(_featuredProducts);
            _featuredProducts.Remove(_emptyPlaceHolder);
            return;
        }
        else if (i == 1)
        {
            if (!_featuredProducts.Contains(_emptyPlaceHolder))
            {
                _featuredProducts.Add(_emptyPlaceHolder);
            }
        }
        else
        {
            _featuredProducts.Remove(_emptyPlaceHolder);
        }

        if (!groupedList.Contains(_featuredProducts))
        {
            groupedList.Insert(0, _featuredProducts);
        }
    }

    /// <summary>
    /// A user with no products and no prior check gets a fire-and-forget permission request and
    /// false, without any state check. Later calls require Bluetooth LE permission, plus location
    /// permission only where the platform needs it. Missing permission shows the settings dialog
    /// and returns false.
    /// </summary>
    private async Task<bool> EvaluatePermissionsForScanningForProductsAsync()
    {
        if (!_appManagers.ProductList.Products.Any() && !_builtInPermissionsCheckPassed)
        {
            _permissionRequester.FireAndForgetRequestAppPermissionsIfNeeded();

            _builtInPermissionsCheckPassed = true;

            return false;
        }

        var hasBlePermissions = await _permissionManager.GetPermissionStateAsync(PermissionTypesEnum.BluetoothLowEnergy);
        var hasLocationPermissions = await _permissionManager.GetPermissionStateAsync(PermissionTypesEnum.LocationWhenInUse);

        if (!hasBlePermissions.PermissionStatus.IsGranted || (hasLocationPermissions.PermissionSpecs.DoesPlatformNeedPermission && !hasLocationPermissions.PermissionStatus.IsGranted))
        {
            BuildPermissionNotification();

            return false;
        }

        return true;
    }

    /// <summary>
    /// Async void, so callers do not wait for the dialog. Android gets Bluetooth wording and icons;
    /// other platforms get location wording and a warning icon without a font icon.
    /// </summary>
    private async void BuildPermissionNotification()
    {
        bool isAndroid = _appServices.DeviceInformation.PlatformType == PlatformType.Android;

        var dialogViewModel = new AppDialogViewModel(string.Empty, true)
        {
            Headline = isAndroid ? FeatureResources.PermissionAndroidProductSelectNotGrantedTitle : FeatureResources.PermissionIOSProductSelectNotGrantedTitle,
            DescriptionTextVM =
                {
                    Text = isAndroid ? FeatureResources.PermissionAndroidProductSelectNotGrantedDescription : FeatureResources.PermissionIOSProductSelectNotGrantedDescription,
                }
        };

        dialogViewModel.PrimaryButtonViewModel.Text = FeatureResources.GeneralGoToSettings;
        // Opens the app's OS settings, then closes the dialog through NavigateToOsSettingsAsync.
        dialogViewModel.PrimaryButtonViewModel.Command = new RelayCommand(async () => await NavigateToOsSettingsAsync());

        dialogViewModel.SecondaryButtonViewModel.Text = FeatureResources.GeneralDismiss;
        dialogViewModel.SecondaryButtonViewModel.Command = new RelayCommand(async () => await _dialogManager.DismissAsync());

        dialogViewModel.FeatureIcon = isAndroid ? ImageType.DevicesWhite : ImageType.LocationWhiteWarning32;

        dialogViewModel.FeatureFontIcon = isAndroid ? FontImageEnum.llbicon_radio_bluetooth : FontImageEnum.none;

        await _dialogManager.DisplayNofiticationAsDialogAsync(dialogViewModel);
    }

    private Task NavigateToOsSettingsAsync()
    {
        _appServices.ExternalApp.OpenAppSettings();
        return _dialogManager.DismissAsync();
    }

    /// <summary>
    /// Cells are sorted and titled by display name, with no serial, and are not marked nearby.
    /// </summary>
    private GroupedActionCellsViewModel ConstructGroupedActionCellsViewModel(ProductCategory category, IEnumerable<ProductSetup> products)
    {
        var addProductCellViewModels = products.OrderBy(p => p.DisplayName)
                                               .Select(p => ConstructAddProductCellViewModel(p, p.DisplayName))
                                               .ToList<ActionCellBaseViewModel>();

        return new GroupedActionCellsViewModel(GetTitleByCategory(category), addProductCellViewModels);
    }

    /// <summary>
    /// Matches through the cell's Equals overload against a found product, so the filler cell is
    /// also compared.
    /// </summary>
    private ActionCellBaseViewModel? FindProductCellViewModel(IFoundProduct product)
        => _featuredProducts.Cast<AddProductCellViewModel>()
                            .FirstOrDefault(vm => vm.Equals(product));

    /// <summary>
    /// The cell is titled with the friendly name, or else the setup display name, and keeps the
    /// product's serial.
    /// </summary>
    private AddProductCellViewModel ConstructAddProductCellViewModel(IFoundProduct product, bool isNearby)
    {
        var productSetup = ProductTypeFactory.GetProductTypeByFoundProduct(product).Setup;

        return ConstructAddProductCellViewModel(productSetup, product.FriendlyName ?? productSetup.DisplayName, product.Serial, isNearby);
    }

    private AddProductCellViewModel ConstructAddProductCellViewModel(ProductSetup? setup, string name, string serialNumber = null, bool isNearby = false)
        => new AddProductCellViewModel(name, setup, new RelayCommand<AddProductCellViewModel>(OnItemClicked), serialNumber, isNearby);

    /// <summary>
    /// Categories not listed here get an empty section title.
    /// </summary>
    private string GetTitleByCategory(ProductCategory category)
        => category switch
        {
            ProductCategory.Speaker => FeatureResources.GeneralSpeakersTitle,
            ProductCategory.ZaldeLio => FeatureResources.ProductSetupSelectorZaldeLioSpeakers,
            ProductCategory.Wearable => FeatureResources.GeneralWearables,
            ProductCategory.Other => FeatureResources.GeneralOther,
            ProductCategory.Television => FeatureResources.ProductSetupSelectorTelevisions,
            ProductCategory.BluetoothSpeakers => FeatureResources.GeneralBluetoothSpeakers,
            ProductCategory.Featured => FeatureResources.ProductSetupSelectorFeatured,
            ProductCategory.Soundbars => FeatureResources.ProductSetupSelectorSoundbars,
            _ => string.Empty
        };

    /// <summary>
    /// Developer filter command. It rebuilds the grouped list from the filtered setups and seeds
    /// the nearby section again.
    /// </summary>
    private void FilteredProducts(List<ProductSetup>? filterProducts)
    {
        GroupedList = GroupListOfProducts(filterProducts!);
    }

}
