using OneApp.Syrotec.Interfaces;
using OneApp.Application.Factories;
using OneApp.Application.Managers.Dialogs;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Ble;
using OneApp.Logging;

namespace OneApp.Managers.Connection;

/// <summary>
/// Remembers products that failed to connect so that connecting is not retried, and decides whether
/// to report the failure.
/// </summary>
public class ConnectionFailedHistory
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ConnectionFailedHistory");
    private readonly Lazy<IProductManager> _productManager;
    private readonly ConnectionErrorHandler _connectionErrorHandler;
    /// <summary>
    /// Entries are never removed, so a product stays blocked for the life of this instance.
    /// </summary>
    private readonly HashSet<IProduct> _setOfRelevantProductsFailingToConnect = new();

    public ConnectionFailedHistory(Lazy<IProductManager> productManager, ISyrotecDialogManager syrotecDialogManager)
    {
        _productManager = productManager;
        _connectionErrorHandler = new ConnectionErrorHandler(syrotecDialogManager);
    }

    public event EventHandler<OneApp.Core.Events.SyrotecPairingModeEventArgs> SyrotecProductOnAccountButNotInPairingMode;

    private IProductManager ProductManager => _productManager.Value;

    /// <summary>
    /// We care about a product, that failed connecting earlier.  By checking this, we avoid the app again and again, when the user is stuck!
    /// </summary>
    public bool HasProductFailedToConnect(IProduct product)
    {
        var containsProduct = _setOfRelevantProductsFailingToConnect.Contains(product);
        if (containsProduct)
        {
            _logger.Warn("We failed connecting to the product, and we do not try again...");
        }

        return containsProduct;
    }

    /// <summary>
    /// In most cases we will want to show an error dialog, but not in some cases.
    /// </summary>
    public async Task RegisterProductFailedToConnectAndHandleShowingDialogAsync(IProduct product,
        ConnectionResultsEnum connectionResult)
    {
        // Only the selected product that supports Syrotec is handled; failures of other products
        // are ignored and not recorded.
        var isSelectedProduct = ProductManager.SelectedControlProduct?.Equals(product) ?? false;
        var supportsSyrotec =
            ProductTypeFactory.GetByProductInfo(product.ProductInfo)?.Capabilities.TypeCapabilities.SupportsSyrotec ??
            false;

        if (!isSelectedProduct || !supportsSyrotec)
        {
            return;
        }

        // Earbuds get an error dialog but are not recorded, so connecting to them can be retried.
        if (product.IsEarbudProduct())
        {
            await _connectionErrorHandler.DisplayConnectionErrorDialogForProductOnAccountIfNeededAsync(product,
                connectionResult, false);
        }
        else
        {
            Unfinished.DH14.TODO("This will never recover, since we do not allow a reconnect if failed");
            _setOfRelevantProductsFailingToConnect.Add(product);
            // Other products are blocked from retrying and listeners are told the product is on
            // the account but not in pairing mode.
            SyrotecProductOnAccountButNotInPairingMode?.Invoke(this, new(product, true));
        }
    }
}
