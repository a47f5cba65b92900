/*
 * Starts or stops a background software update transfer for one product whenever its connection
 * state changes. Two sources feed the same ConnectionChanged handler: the product's
 * IsReachableChanged event and, when a product case is given, the stream of connection flags from
 * the case's connection manager. A disconnect stops any transfer, and a connect asks the executor
 * to start an update if one is needed. Listening begins in the constructor and lasts until
 * StopListeningForConnectivityChanges is called.
 */
using System;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Case;
using OneApp.Core.Events;
using OneApp.Core.Models.Networking;
using OneApp.Logging;


namespace OneApp.Syrotec.Managers.SoftwareUpdate;

public class SyrotecProductBackgroundUpdateConnectivityHandler
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecProductBackgroundUpdateConnectivityHandler));
        
    private readonly ISyrotecProduct _syrotecProduct;
    private readonly IBackgroundSoftwareUpdateExecutor _backgroundSoftwareUpdateExecutor;
    private readonly IProductCase _productCase;
    /// <summary>
    /// Null when no case was given or the case produced no observable; disposing it ends the case
    /// subscription.
    /// </summary>
    private IDisposable _caseConnectionSubscription;

    public SyrotecProductBackgroundUpdateConnectivityHandler(ISyrotecProduct syrotecProduct, IBackgroundSoftwareUpdateExecutor backgroundSoftwareUpdateExecutor, IProductCase productCase = null)
    {
        _syrotecProduct = syrotecProduct;
        _backgroundSoftwareUpdateExecutor = backgroundSoftwareUpdateExecutor;
        _productCase = productCase;
            
        StartListeningForConnectivityChanges();
    }

    public void StopListeningForConnectivityChanges()
    {
        // The using statement captures the subscription before the field is cleared, so it is
        // still disposed; a null subscription is skipped, so a second call does nothing more.
        using (_caseConnectionSubscription)
        {
            _caseConnectionSubscription = null;
        }

        _syrotecProduct.IsReachableChanged -= ProductConnectionChangedHandler;
    }

    private void StartListeningForConnectivityChanges()
    {
        _caseConnectionSubscription = _productCase?.ConnectionManager.ListenForConnectionChanges()
            ?.Subscribe(ConnectionChanged);
            
        _syrotecProduct.IsReachableChanged += ProductConnectionChangedHandler;
    }

    private void ProductConnectionChangedHandler(object sender, ProductEventArgs eventArgs)
    {
        // Uses the product's current IsConnected flag, so both event sources end in the same
        // bool-based logic.
        ConnectionChanged(eventArgs.Product.IsConnected);
    }

    /// <summary>
    /// async void so it can serve as the observer callback; every exception is caught and logged
    /// here because nothing awaits this method.
    /// </summary>
    private async void ConnectionChanged(bool isConnected)
    {
        try
        {
            if (!isConnected)
            {
                _backgroundSoftwareUpdateExecutor.StopUpdateTransfer(_syrotecProduct);
                return;
            }

            await _backgroundSoftwareUpdateExecutor.StartUpdateIfNeededAsync(_syrotecProduct);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failed to start or stop update transfer for case product");
        }
    }
}
