/*
 * Routes software-update questions for each product to one of two checkers: portable products go
 * to the portable checker and all others go to the connected checker. Both checkers share one
 * ProductUpdatesMonitor, which holds the per-product update checks that the query methods read.
 * The session raises ProductSoftwareUpdateChanged in three cases: when the portable checker
 * reports a change, when a check is removed, and when a non-portable product turns out to be
 * updated. When the account's product list changes, it drops checks for products that are gone and
 * rechecks non-portable products in the background.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Managers.Session.SoftwareUpdate;
using OneApp.Logging;
using OneApp.Utilities.Threading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Session;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.Managers.Session;

public class UpdateSession : IUpdateSession, IDisposable
{
    private readonly Lazy<IProductManager> _productManager;
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<IAccountManager> _accountManager;
    private readonly ProductUpdatesMonitor _productUpdatesMonitor;

    private readonly ConnectedAudioProductUpdateChecker _updateCheckerForCAProducts;
    private readonly PortableAudioProductUpdateChecker _updateCheckerForPAProducts;

    public UpdateSession(Lazy<IProductManager> productManger, Lazy<IProductList> productList, Lazy<IAccountManager> accountManager, Lazy<ICaseManager> caseManager)
    {
        _productManager = productManger;
        _productList = productList;
        _accountManager = accountManager;

        // A single monitor is passed to both checkers, so GetProductsWithUpdates and
        // HasProductsWithUpdates see results from both kinds of product.
        _productUpdatesMonitor = new ProductUpdatesMonitor();
        _updateCheckerForCAProducts = new ConnectedAudioProductUpdateChecker(_productUpdatesMonitor);
        _updateCheckerForPAProducts = new PortableAudioProductUpdateChecker(_productUpdatesMonitor, productList, caseManager);

        // Subscribing here forces the lazy account manager to be created during construction,
        // while the product manager and product list are resolved on first use.
        _accountManager.Value.OnProductListUpdated += OnProductListUpdated;
        _updateCheckerForPAProducts.ProductSoftwareUpdateChanged += OnPortableProductSoftwareUpdateChanged;
    }

    public event EventHandler? ProductSoftwareUpdateChanged;

    private IProductManager ProductManager => _productManager.Value;
    private IProductList ProductList => _productList.Value;

    public void Dispose()
    {
        _accountManager.Value.OnProductListUpdated -= OnProductListUpdated;
        _updateCheckerForPAProducts.ProductSoftwareUpdateChanged -= OnPortableProductSoftwareUpdateChanged;
    }
    public async Task<UpdateSessionProductInfo> DoesThisProductHaveAnUpdateAsync(IProduct product, bool forceUpdateCheck = false, bool askingAfterUpdate = false)
    {
        try
        {
            // A null product fails this test and is handed to the connected checker, whose failure
            // would then be caught below.
            if (product?.IsPortableProduct is true)
                return await _updateCheckerForPAProducts.DoesThisPAProductHaveAnUpdateAsync(product, forceUpdateCheck, askingAfterUpdate);

            return await _updateCheckerForCAProducts.DoesThisCAProductHaveAnUpdateAsync(product, forceUpdateCheck);
        }
        catch (Exception e)
        {
            _logger.Warn(e, $"An error has happened check for product updates, isPortable: {product?.IsPortableProduct is true}");
        }

        // Reached only after an exception, so any failed check reports no update rather than
        // throwing to the caller.
        return new UpdateSessionProductInfo(false, false, false);
    }

    public bool RemoveProductFromUpdatableList(ProductInfo productInfo)
    {
        var checkToRemove = _productUpdatesMonitor.UpdateChecks.FirstOrDefault(check => check.JabberId == productInfo?.JabberId);
        if (checkToRemove is not null)
        {
            // The event below is raised whenever a matching check was found, even if this removal
            // returns false.
            var res = _productUpdatesMonitor.RemoveExistingCheckIfAny(checkToRemove.JabberId);
            ProductSoftwareUpdateChanged?.Invoke(this, EventArgs.Empty);
            return res;
        }
        return false;
    }

    public List<IProduct> GetProductsWithUpdates() => _productUpdatesMonitor.GetAllProductChecksWithAvailableUpdates().Select(x => x.Product).ToList();

    public async Task CheckForCAProductsWithSoftwareUpdatesAsync()
    {
        // Every non-portable product is checked concurrently, and the results are stored in the
        // shared monitor rather than returned.
        await TaskUtil.ExecuteInParallelAsync(ProductManager.AllNotPortableAudioProducts, async x =>
        {
            await _updateCheckerForCAProducts.DoesThisCAProductHaveAnUpdateAsync(x);
        });
    }

    public bool HasProductsWithUpdates() => _productUpdatesMonitor.GetAllProductChecksWithAvailableUpdates().Any();

    public async Task CheckIfProductHasUpdatedAsync()
    {
        await TaskUtil.ExecuteInParallelAsync(ProductManager.AllNotPortableAudioProducts, async x =>
        {
            await HasThisProductBeenUpdatedAsync(x);
        });
    }

    public async Task HasThisProductBeenUpdatedAsync(IProduct product)
    {
        bool hasBeenUpdated = false;

        // Portable products are never checked here, so for them this method neither raises the
        // event nor refreshes product info.
        if (product.IsPortableProduct == false)
            hasBeenUpdated = await _updateCheckerForCAProducts.HasThisProductBeenUpdatedAsync(product);

        if (hasBeenUpdated)
        {
            // Listeners are notified before the product info refresh is awaited.
            ProductSoftwareUpdateChanged?.Invoke(this, EventArgs.Empty);

            await ProductList.UpdateProductInfoAsync(product.ProductInfo);
        }
    }

    private void OnProductListUpdated(object? sender, EventArgs e)
    {
        RemoveProductUpdateChecksIfNoLongerOnAccount();
        // Pruning runs synchronously first, then the recheck runs in the background without
        // blocking the event handler.
        BackgroundTask.RunNonBlocking(CheckForCAProductsWithSoftwareUpdatesAsync());
    }

    private void RemoveProductUpdateChecksIfNoLongerOnAccount()
    {
        // Membership uses Contains on the current product list, so each check whose product is no
        // longer listed is dropped.
        _productUpdatesMonitor.UpdateChecks.RemoveAll(check => !ProductManager.AllProducts.Contains(check.Product));
    }

    private void OnPortableProductSoftwareUpdateChanged(object? sender, EventArgs e)
    {
        // The portable checker's event arguments are forwarded unchanged, with this session as the
        // sender.
        ProductSoftwareUpdateChanged?.Invoke(this, e);
    }

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(UpdateSession));
}
