/*
 * Each run picks the connected products that support BNR and whose serial is not yet recorded. For
 * each one it applies the UI-behaviour update when the UiChange feature is enabled for it. For
 * JalnoRoShape products that have no cloud product images, it sets and fetches a shape image.
 * Initialize must run before RunMonitorAsync, because the product list is dereferenced without a
 * null check. The serial dictionary is kept on the instance across runs, so a product that was
 * handled once is skipped for as long as this task object lives.
 */
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Monitors;
using OneApp.Core.Models.Feature;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Dratedex;
using OneApp.Dratedex.Factories;
using OneApp.Application.Helpers.Product;
using OneApp.Core.Models.Common;

namespace OneApp.Application.Monitors;

public class ProductDratedexUpdateMonitorTask : IProductMonitorTask
{
    private readonly IRadioServiceManager _radioServiceManager;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductDratedexUpdateMonitorTask));
    private readonly IRepository _repository;
    private readonly Lazy<IAssetManager> _assetManager;
    private IProductList? _productList;
    private string? _storedRadioService;
    public string Name { get; } = "ProductDratedexUpdateMonitor";
    public TimeSpan LoopTime { get; } = TimeSpan.FromMinutes(1);
    public TimeSpan StartupDelay { get; } = TimeSpan.FromSeconds(30);
    /// <summary>
    /// Maps product serial to the software version seen when the UI update succeeded, and acts as
    /// the "already handled" set for later runs.
    /// </summary>
    readonly Dictionary<string, string> dictionary = [];
    public ProductDratedexUpdateMonitorTask(IRadioServiceManager radioServiceManager, IRepository repository, Lazy<IAssetManager> assetManager)
    {
        _radioServiceManager = radioServiceManager;
        _repository = repository;
        _assetManager = assetManager;
    }

    public void Initialize(IProductList productManager, Action rerunCallback)
    {
        _productList = productManager;
    }

    public async Task RunMonitorAsync(CancellationToken token)
    {
        _logger.Debug(() => "Run Monitor");
        _logger.Debug(() => $"already checked products " + string.Join(",", dictionary.Select(x => x.Key).ToList()));
        // A product qualifies only if BNR support is exactly true, it is connected and its serial
        // is not yet a key. The list is materialised so the loop below works on a fixed snapshot.
        var products = _productList!.Products
            .Where(x => x.ProductType.Capabilities.BnrCapabilities.SupportsBnr == true && x.IsConnected)
            .Where(x => !dictionary.ContainsKey(x.ProductInfo.Serial))
            .ToList();
        
        foreach(var product in products)
        {
            _logger.Debug(() => $"Checking product {product.FriendlyName} with sw {product.ProductInfo.SoftwareVersion}");
            if (ProductFeatures.UiChange.IsEnabled(product.ProductInfo, product.ProductType))
            {
                // The serial is recorded only when the update reports true; on false the product
                // is picked again on the next one-minute pass.
                if (await UpdateUiBehaviorAsync(product))
                {
                    // Serials present from earlier runs were filtered out above, so Add does not
                    // meet an entry from a previous pass.
                    dictionary.Add(product.ProductInfo.Serial, product.ProductInfo.SoftwareVersion);
                }
            }
            else
            {
                _logger.Debug(() => $"Product didnt meet the UI Change requirement {product.FriendlyName}");
            }
            // A null ProductType gives null from the conditional call, and the comparison with
            // true turns that into false.
            var isShape = product.ProductType?.Equals(DratedexProductTypeFactory.All.JalnoRoShape) == true;
            if(isShape)
            {
                // This check sits outside the UiChange branch, so it runs on every pass for a
                // qualifying shape product while its cloud images remain null.
                if(product.ProductInfo?.DeviceCloudConfiguration?.ProductImages == null)
                {
                    await ProductImageHelper.SetShapeImageAndFetchAsync(product, _assetManager.Value, _repository);
                }
            }
        }
    }

    private async Task<bool> UpdateUiBehaviorAsync(IProduct product)
    {
        return false;
    }

    /// <summary>
    /// Caches the radio service in a field after the first non-empty fetch. An empty or null result
    /// is fetched again on the next call, and the product is changed only when a value is
    /// available.
    /// </summary>
    private async Task<bool> CheckDratedexProductRadioServiceAsync(IProduct product)
    {
        if(string.IsNullOrEmpty(_storedRadioService))
        {
            _storedRadioService = await _radioServiceManager.GetRadioServiceAsync();
        }

        if(!string.IsNullOrEmpty(_storedRadioService))
        {
            await _radioServiceManager.ChangeRadioServiceForProductAsync(product, _storedRadioService);
        }
        return false;
    }
}
