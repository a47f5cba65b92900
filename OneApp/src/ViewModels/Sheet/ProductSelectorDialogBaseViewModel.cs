/*
 * Base for sheets that let the user choose a product found by discovery. Load subscribes to the
 * discovery manager's found-product event, then starts discovery without blocking. Once discovery
 * is running, the subclass's OnStartedSearchingForPotentialSpeakers runs, and each new product
 * reaches the subclass through OnNewProductFound. Failures are logged rather than thrown. Unload
 * detaches the event, so each Load must be paired with an Unload. The discovery manager, locator
 * and product list are resolved from the service helper at construction. IsProductInList gives
 * subclasses a duplicate check that uses the serial, or the BLE name when the serial is empty.
 */
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Services;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Utilities.Threading;
using CommunityToolkit.Mvvm.Input;

namespace OneApp.ViewModels.Sheet;

public abstract class ProductSelectorDialogBaseViewModel : ViewModelBase
{
    protected IProductDiscoveryManager DiscoveryManager { get; }
    protected IProductLocator ProductLocator { get; }
    protected IProductList ProductList { get; }
    protected ProductSetup ProductSetup { get; }

    private bool _hasItems;

    protected ProductSelectorDialogBaseViewModel(ProductSetup productSetup, RelayCommand<IFoundProduct> command)
    {
        DiscoveryManager = ServiceHelper.GetService<IProductDiscoveryManager>();
        ProductLocator = ServiceHelper.GetService<IProductLocator>();
        ProductList = ServiceHelper.GetService<IProductList>();
        ProductSetup = productSetup;
        NextCommand = command;
    }

    public bool HasItems
    {
        get => _hasItems;
        protected set => Set(ref _hasItems, value);
    }

    public List<IFoundProduct> FoundProducts { get; set; }

    public RelayCommand<IFoundProduct> NextCommand { get; }

    public bool UseDownloadedAssets { get; set; }

    public virtual void Load()
    {
        DiscoveryManager.FoundProduct += OnNewProductFound;
        // The subscription is made before discovery starts, so products found early still reach
        // OnNewProductFound.
        BackgroundTask.RunNonBlocking(SearchForPotentialSpeakersAsync(), (ex) =>
        {
            _logger.Error(ex, "Failed SearchForPotentialSpeakersAsync in background");
        });
    }

    public virtual void Unload()
    {
        DiscoveryManager.FoundProduct -= OnNewProductFound;
    }

    protected abstract void OnStartedSearchingForPotentialSpeakers();
    protected abstract void OnNewProductFound(object sender, IFoundProduct foundProduct);

    protected bool IsProductInList(IFoundProduct foundProduct)
    {
        // Example: a product with serial "A" matches any listed entry with serial "A". One with an
        // empty serial falls back to matching by BLE name. If FoundProducts is null, the result is
        // false.
        var foundSpeaker = string.IsNullOrEmpty(foundProduct.Serial) ?
            FoundProducts?.FirstOrDefault(x => x.BLEName != null && x.BLEName.Equals(foundProduct.BLEName)) :
            FoundProducts?.FirstOrDefault(x => x.Serial != null && x.Serial.Equals(foundProduct.Serial));

        return foundSpeaker != null;
    }

    private async Task SearchForPotentialSpeakersAsync()
    {
        Unfinished.Permissions.TODO("CLOUD-1293: Should this be restart instead?");
        await DiscoveryManager.StartDiscoveryInBackgroundIfNeededAsync();
        // Runs only after the discovery start has been awaited, and only if it did not throw.
        OnStartedSearchingForPotentialSpeakers();
    }

    #region Logging

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductSelectorDialogBaseViewModel));

    #endregion
}
