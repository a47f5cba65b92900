/*
 * Caches a BLE byte-array property's value as a TValue. The underlying property is created on
 * first use, and the class subscribes to its change events at that moment. Value starts a device
 * read when nothing is cached or the cached read faulted. Writes, explicit reads and device
 * notifications each replace the cache with a completed task. Writes and reads first check
 * isConnectedFunc; when disconnected or on an exception, they can publish an error notification
 * through the messenger hub and report failure instead of throwing. The shorter generic forms fix
 * the payload type to the data type, and the shortest also uses an identity conversion.
 */
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPortableAudio.Services;

/// <summary>
/// TValue equals TDataPayload here, so v =&gt; v is passed as the conversion and cached values are
/// the raw data.
/// </summary>
public class StatefulProperty<TProperty, TDataPayload>(
    ITinyMessengerHub tinyMessengerHub,
    Func<TProperty> propertyCreator,
    Func<bool> isConnectedFunc,
    TDataPayload defaultValue = default,
    bool readsOnSubscription = true)
    : StatefulProperty<TProperty, TDataPayload, TDataPayload>(
        tinyMessengerHub,
        propertyCreator,
        isConnectedFunc,
        v => v,
        defaultValue,
        readsOnSubscription)
    where TProperty : ByteArrayProperty<TDataPayload, TDataPayload>;

/// <summary>
/// Because the payload and data types match, this variant can convert a written payload with
/// convertFunc even when no onWritten is given.
/// </summary>
public class StatefulProperty<TProperty, TDataPayload, TValue>(
    ITinyMessengerHub tinyMessengerHub,
    Func<TProperty> propertyCreator,
    Func<bool> isConnectedFunc,
    Func<TDataPayload, TValue> convertFunc,
    TValue defaultValue = default,
    bool readsOnSubscription = true)
    : StatefulProperty<TProperty, TDataPayload, TDataPayload, TValue>(
        tinyMessengerHub,
        propertyCreator,
        isConnectedFunc,
        convertFunc,
        defaultValue,
        readsOnSubscription)
    where TProperty : ByteArrayProperty<TDataPayload, TDataPayload>
{
    public override async Task<bool> WriteAsync(
        TDataPayload payload,
        CancellationToken token = default,
        bool performRead = false,
        Func<TDataPayload, TValue> onWritten = null,
        int waitingTime = 0,
        bool publishMessageOnError = true,
        bool raiseValueChangedOnSuccess = true)
    {
        var success = await WriteSafelyAsync(Property.WriteAsync(payload, token), publishMessageOnError);

        // The delay is in milliseconds and runs even when the write failed.
        if (waitingTime > 0)
        {
            await Task.Delay(waitingTime);
        }

        // performRead wins over onWritten. The cache is refreshed from the device, even after a
        // failed write, but ValueChanged is not raised on this path.
        if (performRead)
        {
            await ReadPropertyAsync(token);
        }
        else if (success)
        {
            if (onWritten != null)
            {
                var newValueFromWrite = onWritten(payload);
                _valueTask = Task.FromResult(newValueFromWrite);
                if (raiseValueChangedOnSuccess)
                {
                    RaiseValueChanged(newValueFromWrite);
                }
            }
            else
            {
                // Example with the identity form: writing 5 successfully caches 5 and raises
                // ValueChanged(5) without reading back from the device.
                var newValue = _convertFunc(payload);
                _valueTask = Task.FromResult(newValue);
                if (raiseValueChangedOnSuccess)
                {
                    RaiseValueChanged(newValue);
                }
            }
        }

        return success;
    }
}

public class StatefulProperty<TProperty, TData, TPayload, TValue> : IDisposable
    where TProperty : ByteArrayProperty<TData, TPayload>
{
    protected readonly Func<TData, TValue> _convertFunc;
    /// <summary>
    /// Null until Value is first read; a faulted task here makes the next Value access start a new
    /// read.
    /// </summary>
    protected Task<TValue> _valueTask;
    private readonly ILogger _logger = LoggerFactory.CreateLogger($"StatefulProperty<{typeof(TProperty).Name}>");
    private readonly TValue _defaultValue;
    private readonly Func<TProperty> _propertyCreator;
    private readonly bool _readsOnSubscription;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly Func<bool> _isConnectedFunc;
    /// <summary>
    /// Created lazily through the Property getter; null until then, which Dispose relies on.
    /// </summary>
    private TProperty _property;

    private event EventHandler<TValue> _valueChanged;

    public StatefulProperty(
        ITinyMessengerHub tinyMessengerHub,
        Func<TProperty> propertyCreator,
        Func<bool> isConnectedFunc,
        Func<TData, TValue> convertFunc,
        TValue defaultValue = default,
        bool readsOnSubscription = true)
    {
        _tinyMessengerHub = tinyMessengerHub;
        _propertyCreator = propertyCreator;
        _isConnectedFunc = isConnectedFunc;
        _convertFunc = convertFunc;
        _defaultValue = defaultValue;
        _readsOnSubscription = readsOnSubscription;
    }

    public event EventHandler<TValue> ValueChanged
    {
        add
        {
            _valueChanged += value;

            // Touching Value only starts a read if nothing usable is cached. When a value is
            // already cached, a new subscriber gets no immediate event, only later changes.
            if (_readsOnSubscription)
            {
                _ = BackgroundTask.RunNonBlocking(Value.ValueTask);
            }
        }
        remove => _valueChanged -= value;
    }

    public virtual LazyResultBlock<TValue> Value
    {
        get
        {
            // A cancelled task is not retried here, but LazilyInitiateAsync turns cancellation
            // into a plain exception, so its tasks fault and are retried.
            if (_valueTask?.IsFaulted ?? true)
            {
                _valueTask = LazilyInitiateAsync(Property, _convertFunc);
                // Subscribers get the value read as soon as the read completes, before callers
                // awaiting Value go on, and a handler reading Value then sees it.
                _valueTask.ContinueWith(t => _valueChanged?.Invoke(this, t.Result), TaskContinuationOptions.OnlyOnRanToCompletion | TaskContinuationOptions.ExecuteSynchronously);
            }

            return new LazyResultBlock<TValue>(_valueTask, _defaultValue);
        }
    }

    public CharacteristicWriteType WriteType
    {
        set
        {
            // Logs only on an actual change, but always assigns, and reading Property may create
            // the underlying property.
            if (Property.WriteType != value)
            {
                _logger.Info($"Changing write type to {value}");
            }

            Property.WriteType = value;
        }
    }

    protected TProperty Property
    {
        get
        {
            if (_property == null)
            {
                _property = _propertyCreator();
                // Subscribing only when the instance is created keeps the handler from being
                // attached twice.
                _property.OnPropertyChanged += OnPropertyChanged;
            }

            return _property;
        }
    }

    public virtual async Task<bool> WriteAsync(
        TPayload payload,
        CancellationToken token = default,
        bool performRead = false,
        Func<TPayload, TValue> onWritten = null,
        int waitingTime = 0,
        bool publishMessageOnError = true,
        bool raiseValueChangedOnWriteSuccess = true)
    {
        // Unlike the override, this base version leaves the cache untouched on success unless
        // performRead or onWritten is supplied.
        var success = await WriteSafelyAsync(Property.WriteAsync(payload, token), publishMessageOnError);

        if (waitingTime > 0)
        {
            await Task.Delay(waitingTime);
        }

        if (performRead)
        {
            await ReadPropertyAsync(token);
        }
        else if (onWritten != null && success)
        {
            var newValue = onWritten(payload);
            _valueTask = Task.FromResult(newValue);
            if (raiseValueChangedOnWriteSuccess)
            {
                _valueChanged?.Invoke(this, newValue);
            }
        }

        return success;
    }

    public async Task<LazyResultBlock<TValue>> ReadValueAsync(CancellationToken token = default)
    {
        await ReadPropertyAsync(token);
        // If the read failed, Value falls back to the previous cache, or to a new lazy read when
        // that cache is null or faulted.
        return Value;
    }

    public void Dispose()
    {
        if (_property != null)
        {
            _property.OnPropertyChanged -= OnPropertyChanged;
        }

        // The stop is not awaited; a null _property is skipped by
        // StopListeningToCharacteristicAsync.
        _ = BackgroundTask.RunNonBlocking(StopListeningToCharacteristicAsync(_property));
    }

    protected async Task<bool> WriteSafelyAsync(
        Task<ResultBlockWithException<byte[]>> writeTask,
        bool publishMessageOnError = true)
    {
        var didWriteSuccessfully = false;

        try
        {
            // The true branch awaits the write and takes its IsSuccess. The false branch reports a
            // lost connection and leaves the result false. Exceptions from the write or the
            // connectivity check fall into the catch below, which also returns false.
            switch (_isConnectedFunc())
            {
                case true:
                    {
                        var response = await writeTask;
                        if (!response.IsSuccess)
                        {
                            _logger.Info("Writing bytes failed");
                        }

                        didWriteSuccessfully = response.IsSuccess;
                        break;
                    }
                default:
                {
                    if (publishMessageOnError)
                    {
                        _tinyMessengerHub.Publish(new NotificationMessage(
                            FeatureResources.GeneralLostConnectionToProduct,
                            NotificationType.Error,
                            cooldownDuration: CooldownDuration.Short));
                    }

                    break;
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Warn($"Failed to write property, ex: {ex.Message}");

            if (publishMessageOnError)
            {
                _tinyMessengerHub.Publish(new NotificationMessage(
                    FeatureResources.GeneralSomethingWentWrongCommunicatingWithThsolleDex,
                    NotificationType.Error,
                    cooldownDuration: CooldownDuration.Short));
            }
        }

        return didWriteSuccessfully;
    }

    protected async Task ReadPropertyAsync(CancellationToken token)
    {
        // Errors are never published for explicit reads, so failures are only logged. A
        // non-Success result keeps the old cached value.
        var lazyResult = await ReadSafelyAsync(ReadPropertyAsync(Property, typeof(TProperty).Name, token), false);
        if (lazyResult.State == LazyResultState.Success)
        {
            var data = lazyResult.GetValue();
            var val = _convertFunc(data);
            _valueTask = Task.FromResult(val);
        }
        else
        {
            _logger.Error("Failed to read property");
        }
    }

    protected void RaiseValueChanged(TValue value)
    {
        _valueChanged?.Invoke(this, value);
    }

    /// <summary>
    /// Returns a default LazyResult when disconnected or on an exception, which ReadPropertyAsync
    /// treats as a failed read.
    /// </summary>
    private async Task<LazyResult<T>> ReadSafelyAsync<T>(
        Task<LazyResult<T>> readTask,
        bool publishMessageOnError = true)
    {
        try
        {
            switch (_isConnectedFunc())
            {
                case true:
                    return await readTask;
                default:
                {
                    if (publishMessageOnError)
                    {
                        _tinyMessengerHub.Publish(new NotificationMessage(
                            FeatureResources.GeneralLostConnectionToProduct,
                            NotificationType.Error,
                            cooldownDuration: CooldownDuration.VeryShort));
                    }

                    break;
                }
            }
        }
        catch (Exception e)
        {
            _logger.Warn($"Failed to write property, ex: {e.Message}");

            if (publishMessageOnError)
            {
                _tinyMessengerHub.Publish(new NotificationMessage(
                    FeatureResources.GeneralSomethingWentWrongCommunicatingWithThsolleDex,
                    NotificationType.Error,
                    cooldownDuration: CooldownDuration.VeryShort));
            }
        }

        return new LazyResult<T>();
    }


    private async Task<LazyResult<TData>> ReadPropertyAsync(
        ByteArrayProperty<TData, TPayload> property,
        string propertyName,
        CancellationToken token)
    {
        try
        {
            var data = await property.ReadAsync(token);
            return new LazyResult<TData>(data);
        }
        catch (Exception e)
        {
            // These two exception types become an empty result and are logged here. Any other
            // exception, such as OperationCanceledException, is rethrown to ReadSafelyAsync, which
            // logs it.
            if (e is ArgumentException or InvalidOperationException)
            {
                _logger.Error($"Couldn't read {propertyName}: {e.Message}");
                return new LazyResult<TData>();
            }
            else
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Reads the current value, then stops and restarts characteristic listening so that
    /// notifications are freshly subscribed, and finally converts the data. Read exceptions other
    /// than cancellation propagate and fault the returned task.
    /// </summary>
    private async Task<TValue> LazilyInitiateAsync(
        ByteArrayProperty<TData, TPayload> property,
        Func<TData, TValue> convertFunc,
        CancellationToken token = default)
    {
        TData data = default;

        try
        {
            if (property != null)
            {
                data = await property.ReadAsync(token);
            }
        }
        catch (OperationCanceledException)
        {
            // Rewrapping cancellation makes the cached task faulted rather than cancelled, so the
            // Value getter will retry it.
            throw new Exception("Could not read the property before timing out");
        }

        try
        {
            await property.StopListeningToCharacteristicEventsAsync();
            await property.StartListeningToCharacteristicEventsAsync(token);
        }
        catch (Exception e)
        {
            // A listening failure is logged only; the read value is still converted and returned.
            _logger.Warn($"Error while listening to characteristic events: {typeof(TData)} ex:{e}");
        }

        _logger.Debug(() => $"Initiating value: {data}");
        return convertFunc(data);
    }

    private async Task StopListeningToCharacteristicAsync(ByteArrayProperty<TData, TPayload> property)
    {
        if (property != null)
        {
            try
            {
                await property.StopListeningToCharacteristicEventsAsync();
            }
            catch (Exception exception)
            {
                // Failures are swallowed because this only runs from Dispose as a background task.
                _logger.Warn(exception, "Failed to stop listening to characteristic");
            }
        }
    }

    /// <summary>
    /// Runs on whatever thread raised the property event. It updates the cache before notifying, so
    /// a handler reading Value sees the new value.
    /// </summary>
    private void OnPropertyChanged(object sender, TData e)
    {
        var convert = _convertFunc(e);
        _valueTask = Task.FromResult(convert);

        _valueChanged?.Invoke(this, convert);
    }
}
