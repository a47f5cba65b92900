/*
 * Base class for APIs that talk to a BLE-connected product. It turns request failures into
 * fallback values, failed result blocks or user notifications instead of letting exceptions
 * escape. Reads check the connection, await the request and extract the data. Writes check the
 * connection, run the write, map the product's command status to a BleApiResponseStatus and may
 * publish an error notification through the messenger hub. Lazy initiation caches a request task
 * and raises its update event after a short background delay. Incoming indications go to an
 * overridable handler, and its duration is logged.
 */
using System.Diagnostics;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Ble.WriteQueue;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Models.Api;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using static OneApp.Syrotec.Utilities.HostMessageNotificationDeveloperHelper;

namespace OneApp.Syrotec.Api;

internal class BaldwinApi
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BaldwinApi));
    /// <summary>
    /// Delay before the update event of a lazily initiated value is raised, so listeners run after
    /// the value has been returned to the caller.
    /// </summary>
    private const int InvokePropertyDelayInMs = 100;
    private readonly ITinyMessengerHub _tinyMessengerHub;

    protected BaldwinApi(ITinyMessengerHub tinyMessengerHub, Func<bool> isBleConnectedFunc)
    {
        _tinyMessengerHub = tinyMessengerHub;
        IsBleConnectedFunc = isBleConnectedFunc;
    }

    /// <summary>
    /// Evaluated on every access through the injected function; a null function counts as
    /// disconnected.
    /// </summary>
    public bool IsBleConnected => IsBleConnectedFunc?.Invoke() ?? false;

    protected Func<bool> IsBleConnectedFunc { get; }

    /// <summary>
    /// The task is passed by ref so the caller's field caches it: an existing task is reused unless
    /// it has faulted, in which case the request is started again. If property is null and no task
    /// exists yet, the task stays null.
    /// </summary>
    internal LazyResultBlock<TData> CreateAndAssignLazyResultBlock<TData>(ref Task<TData> task, Func<Task<TData>> property, EventHandler<TData> eventHandler = null)
    {
        if (task is null || (task?.IsFaulted ?? false))
        {
            if (property != null)
            {
                // property() is invoked here, so the request starts immediately rather than when
                // the block is awaited.
                task = LazilyInitiateAsync(property(), (v) => eventHandler?.Invoke(this, v));
            }
        }

        return new LazyResultBlock<TData>(task, default!);
    }

    internal Task<TData> LazilyInitiateAsync<TData>(Task<TData> property, Action<TData> eventUpdater = null)
    {
        // Identity conversion, so the value delivered to the event is the one that was fetched.
        return LazilyInitiateAsync(property, eventUpdater, (data) => data);
    }

    /// <summary>
    /// Initiates an early request without blocking the calling thread, the events are updated seperately.
    /// </summary>
    internal async Task<TData> LazilyInitiateAsync<TData, TOrigin>(Task<TOrigin> property, Action<TData> eventUpdater, Func<TOrigin, TData> convertFunc)
    {
        // A null task yields default(TOrigin), which is still converted, returned and raised
        // through the event.
        TOrigin initialData = property is null ? default : await property;
        _logger.Info($"Initiating value: {initialData}");

        var converted = convertFunc(initialData);

        // Update event is triggered outside of the request/response calls, otherwise we block/deadlock others.
        _ = BackgroundTask.RunNonBlocking(Task.Delay(InvokePropertyDelayInMs).ContinueWith((t) => eventUpdater?.Invoke(converted)), true);
        // The caller gets the value about 100 ms before eventUpdater sees it.
        return converted;
    }

    internal async Task<BleApiResponse> PerformWriteSafelyAsync<TWriteResponse>(Func<Task<BaldwinResponse<TWriteResponse>>> writeTaskFunc, Action onSuccess = null, bool publishMessageOnError = true, bool throwExceptionOnError = true, bool canRetry = false,
        bool requireKeepAlive = false, bool requireUniqueWriteType = false, bool fireAndForget = false, bool writeWithoutResponse = false)
        where TWriteResponse : class, IBaldwinResponse
    {
        // A fire-and-forget write runs in the background; the caller does not wait for the product.
        if (fireAndForget)
        {
            // Runs the same write with fireAndForget off, so it does not recurse again; its
            // outcome is discarded and the caller is always told Success.
            _ = BackgroundTask.RunNonBlocking(PerformWriteSafelyAsync(writeTaskFunc, onSuccess, publishMessageOnError, throwExceptionOnError, canRetry, requireKeepAlive, requireUniqueWriteType, false, writeWithoutResponse), true);
            return new BleApiResponse(BleApiResponseStatus.Success);
        }

        // A write that may be retried is first tried quietly; only the second try reports errors.
        if (canRetry)
        {
            // Only four arguments are passed, so canRetry and the other flags take their defaults
            // and this call cannot recurse. If it fails, execution falls through to a second
            // attempt with the caller's own flags. onSuccess may run on this first try.
            var firstTry = await PerformWriteSafelyAsync(writeTaskFunc, onSuccess, false, false);
            if (firstTry.Status == BleApiResponseStatus.Success)
            {
                return firstTry;
            }
        }

        try
        {
            if (IsBleConnected)
            {
                var response = await writeTaskFunc();
                if (!response.IsSuccess)
                {
                    _logger.Warn($"Failed to perform write action for {typeof(TWriteResponse)}");

                    if (throwExceptionOnError)
                    {
                        // If this throws, the catch below logs it and may publish the generic
                        // communication error instead of returning here.
                        response.ThrowExceptionOnNonSuccess();
                    }

                    return new BleApiResponse { Status = BleApiResponseStatus.Error };
                }

                // The product's reported status wins when Data is present. Without Data, a
                // FireAndForgetSuccess response or writeWithoutResponse counts as CmdSuccess;
                // anything else becomes CmdFailureOther, which ConvertStatus maps to Failed.
                var status = (response.Data?.Status) ?? (response.Status == BaldwinResponseStatus.FireAndForgetSuccess || writeWithoutResponse ? cmdStatust.CmdSuccess : cmdStatust.CmdFailureOther);
                if (status == cmdStatust.CmdSuccess)
                {
                    onSuccess?.Invoke();
                }

                return new BleApiResponse(ConvertStatus(status));
            }
            else if (publishMessageOnError)
            {
                // When disconnected, no write is attempted. Execution then reaches the final Error
                // return, silently if publishMessageOnError is false.
                _tinyMessengerHub.Publish(new NotificationMessage(FeatureResources.GeneralLostConnectionToProduct, NotificationType.error, CooldownDuration.Short));
            }
        }
        catch (Exception exc)
        {
            _logger.Warn("Failed to write property, ex: " + exc.Message);

            if (publishMessageOnError)
            {
                _tinyMessengerHub.Publish(new NotificationMessage(FeatureResources.GeneralSomethingWentWrongCommunicatingWithThsolleDex, NotificationType.error, CooldownDuration.Short));
            }
        }

        return new BleApiResponse { Status = BleApiResponseStatus.Error };
    }

    /// <summary>
    /// Any failure yields fallbackValue, including disconnection, an unsuccessful response, null
    /// data or an exception.
    /// </summary>
    protected internal async Task<TResult> PerformGetSafelyAsync<TResult, TResponse>(Task<BaldwinResponse<TResponse>> requestTask, Func<TResponse, TResult> extractFunc, TResult fallbackValue = default, string debugName = "") where TResponse : class
    {
        var resultBlock = await PerformGetWithResultBlockAsync(requestTask, extractFunc, debugName);
        return resultBlock.IsSuccess ? resultBlock.Result : fallbackValue;
    }

    /// <summary>
    /// Defaults to false; subclasses override this to claim the product-to-host messages they
    /// handle.
    /// </summary>
    protected internal virtual bool CanHandleIndication(baldwinToHostMsg message)
    {
        return false;
    }

    protected internal async Task HandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTime = null)
    {
        await OnHandleIndicatorMessageAsync(notificationMessage, receivedTime);

        // Timing is logged only when the caller supplied the receive time; the message is built
        // lazily inside the Debug lambda.
        if (receivedTime.HasValue)
        {
            DateTime time = receivedTime.Value;
            _logger.Debug(() => $"[{GetType().Name}] finished in {DateTime.UtcNow.Subtract(time).TotalMilliseconds}ms," +
                $" notification={GetReceivedNotificationAsText(notificationMessage)}");
        }
    }

    protected virtual Task OnHandleIndicatorMessageAsync(baldwinToHostMsg notificationMessage, DateTime? receivedTimestamp = null)
    {
        // The default implementation does nothing, as some implementations might not necessarily need to handle this
        return Task.CompletedTask;
    }

    /// <summary>
    /// Never throws: disconnection, an unsuccessful response, null Data and exceptions all produce
    /// Failed. When disconnected, the already-created requestTask is not awaited.
    /// </summary>
    protected async Task<ResultBlock<TResult>> PerformGetWithResultBlockAsync<TResult, TResponse>(Task<BaldwinResponse<TResponse>> requestTask, Func<TResponse, TResult> extractFunc, string debugName) where TResponse : class
    {
        try
        {
            if (!IsBleConnected)
            {
                return ResultBlock<TResult>.Failed();
            }

            var response = await requestTask;
            if (response.IsSuccess && response.Data != null)
            {
                return ResultBlock<TResult>.Success(extractFunc(response.Data));
            }

            _logger.Error("Baldwin " + debugName + " fetch failed. Status: " + response.Status);
        }
        catch (Exception exc)
        {
            _logger.Error(exc, "Baldwin " + debugName + " Fetch failed. Exc: " + exc.Message);
        }
        return ResultBlock<TResult>.Failed();
    }

    protected async Task<BaldwinResponse<TResponse>> PerformSafeRequestResponseAsync<TResponse>(
        BaldwinControlCharacteristic control,
        Action<hostToBaldwinMsg> requestModifier,
        Func<baldwinToHostMsg, TResponse> responseParser,
        CancellationToken token,
        bool isFireAndForget = false,
        TimeSpan? explicitTimeout = null,
        bool canCancelUponDisconnect = false) where TResponse : class
    {
        // Unlike the get and write helpers, this throws. Because the method is async, the
        // exception reaches the caller as a faulted task, which PerformGetWithResultBlockAsync
        // catches when it awaits it.
        if (!IsBleConnected)
        {
            throw new Exception("Product is not connected");
        }

        try
        {
            // Only with canCancelUponDisconnect does the BLE scheduler drop the write once the product has disconnected.
            return await control.PerformRequestResponseAsync(requestModifier, responseParser, explicitTimeout, token, isFireAndForget, BaldwinWriteType.Default, canCancelUponDisconnect ? IsBleConnectedFunc : null);
        }
        catch (Exception exc)
        {
            _logger.Error(exc, "Failed performing request");
            // Rethrown after logging, so the caller still sees the original exception.
            throw;
        }
    }

    /// <summary>
    /// Only CmdSuccess maps to Success and only CmdOperationBusy maps to Busy; every other listed
    /// failure and any unknown value maps to Failed.
    /// </summary>
    private BleApiResponseStatus ConvertStatus(cmdStatust status)
    {
        switch (status)
        {
            case cmdStatust.CmdSuccess:
                return BleApiResponseStatus.Success;
            case cmdStatust.CmdFailureNotSupported:
            case cmdStatust.CmdFailureInvalidParameters:
            case cmdStatust.CmdOperationNotPermitted:
            case cmdStatust.CmdFailureOther:
                return BleApiResponseStatus.Failed;
            case cmdStatust.CmdOperationBusy:
                return BleApiResponseStatus.Busy;
            default:
                return BleApiResponseStatus.Failed;
        }
    }
}
