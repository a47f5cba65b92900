/*
 * Repeats a continuous volume up or volume down command on the selected product until
 * StopCurrentOperation is called, another start begins, or a minute passes. Both start methods
 * share one cancellation source field and one async lock. A new start first cancels the running
 * loop and then waits on the lock, so the previous loop sends its stop command before the new loop
 * sends its first start. The target product follows the product manager's selected product through
 * its change event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Managers;

public class ContinuousCommandManager : IContinuousCommandManager
{
    /// <summary>
    /// Passed with each start command; it is twice the repetition interval between commands.
    /// </summary>
    private const int ContinuousCommandTimeoutMilliseconds = 2000;
    
    private const int ContinuousCommandRepetitionIntervalMilliseconds = 1000;
    
    /// <summary>
    /// The maximum time to break the continuous running even if
    /// no stop command has been issued (possibly due to user error)
    /// </summary>
    private const int MaximumContinuousCommandRunningTimeMilliseconds = 60000;

    private readonly IProductManager _productManager;

    /// <summary>
    /// Replaced whenever the selected product changes, so a running loop sends later commands to
    /// the new selection.
    /// </summary>
    private IProduct _product;

    private CancellationTokenSource _cancellationSource;
    
    private readonly AsyncLock _lock = new();

    public ContinuousCommandManager(IProductManager productManager)
    {
        _productManager = productManager.ThrowIfParameterIsNull(nameof(productManager));
        _product = productManager.SelectedProduct;

        productManager.SelectedProductChanged += ProductManager_SelectedProductChanged;
    }

    public async Task StartVolumeUpAsync()
    {
        StopCurrentOperation();

        // The source cancels itself after 60000 ms; with at least 1000 ms of delay per pass, a
        // loop makes at most about 60 start commands.
        var cancellationSource = new CancellationTokenSource(MaximumContinuousCommandRunningTimeMilliseconds);
        // Stored before the lock is awaited, so a stop or a later start can cancel this run even
        // while it is still waiting for the lock.
        _cancellationSource = cancellationSource;

        using (await _lock.LockAsync())
        {
            try
            {
                // Cancellation ends the loop either here or by the delay throwing
                // OperationCanceledException; both reach the stop command below.
                while (!cancellationSource.IsCancellationRequested)
                {
                    await _product.Volume.StartContinuousVolumeUpAsync(ContinuousCommandTimeoutMilliseconds);
                    await Task.Delay(ContinuousCommandRepetitionIntervalMilliseconds, cancellationSource.Token);
                }
            }
            catch (OperationCanceledException)
            {
                // Caught. Do nothing.
            }

            // Sent while still holding the lock, so the next queued run starts only after this
            // stop.
            await _product.Volume.StopContinuousVolumeUpAsync();
        }
    }

    /// <summary>
    /// Same flow as StartVolumeUpAsync, using the volume down commands.
    /// </summary>
    public async Task StartVolumeDownAsync()
    {
        StopCurrentOperation();

        var cancellationSource = new CancellationTokenSource(MaximumContinuousCommandRunningTimeMilliseconds);
        _cancellationSource = cancellationSource;

        using (await _lock.LockAsync())
        {
            try
            {
                while (!cancellationSource.IsCancellationRequested)
                {
                    await _product.Volume.StartContinuousVolumeDownAsync(ContinuousCommandTimeoutMilliseconds);
                    await Task.Delay(ContinuousCommandRepetitionIntervalMilliseconds, cancellationSource.Token);
                }
            }
            catch (OperationCanceledException)
            {
                // Caught. Do nothing.
            }

            await _product.Volume.StopContinuousVolumeDownAsync();
        }
    }

    public void StopCurrentOperation()
    {
        try
        {
            // With no run started yet this does nothing, and a source that is already disposed is
            // ignored.
            _cancellationSource?.Cancel();
        }
        catch (ObjectDisposedException)
        {
            // Caught. Do nothing.
        }
    }

    private void ProductManager_SelectedProductChanged(object sender, EventArg<IProduct> e)
    {
        _product = _productManager.SelectedProduct;
    }
}
