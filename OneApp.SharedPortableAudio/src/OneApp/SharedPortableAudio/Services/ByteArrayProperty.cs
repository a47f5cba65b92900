/*
 * Abstract base that binds one BLE characteristic to typed data. Subclasses decide support from
 * PortableAudioCapabilities, decode bytes into TData and encode TPayload into bytes. The
 * characteristic is looked up lazily on the first ReadAsync, WriteAsync or
 * StartListeningToCharacteristicEventsAsync and is cached in _characteristic after that. Reads and
 * writes go through BleScheduler, and writes are also serialized across all instances by
 * ByteArrayPropertyLock. Once started, notifications are decoded into Data and raise
 * OnPropertyChanged. StopListeningToCharacteristicEventsAsync cancels the newest write, and later
 * writes fail until listening is started again.
 */
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using OneApp.Core.Models;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Capability;
using OneApp.Logging;
using OneApp.SharedPlatforms.Ble;
using OneApp.SharedPlatforms.Ble.Characteristics;
using OneApp.Utilities.Extensions;

namespace OneApp.SharedPortableAudio.Services;

public abstract class ByteArrayProperty<TData, TPayload> : IByteArrayProperty<TData, TPayload>
{
    private readonly PortableAudioCapabilities _productConfiguration;

    private readonly Func<Task<ICharacteristic>> _characteristicTask;

    /// <summary>
    /// The constructor's request to subscribe. WillNotifyIfPossible instead records whether a
    /// subscription actually happened.
    /// </summary>
    private readonly bool _willNotifyIfPossible;

    private ICharacteristic? _characteristic;

    /// <summary>
    /// Replaced by each write while it holds the lock. Stop cancels the latest one, and
    /// StartListening resets it to null so that a past cancellation no longer blocks writes.
    /// </summary>
    private CancellationTokenSource? _productDisconnectedDuringWriteCancellationTokenSource;

    protected ByteArrayProperty(Func<Task<ICharacteristic>> characteristicTask,
        PortableAudioCapabilities productConfiguration,
        bool notifyPropertyChanged = true)
    {
        _productConfiguration = productConfiguration;
        _characteristicTask = characteristicTask.ThrowIfObjectIsNull(nameof(characteristicTask));
        _willNotifyIfPossible = notifyPropertyChanged;

        Logger = LoggerFactory.CreateLogger(GetType().Name);
    }

    public event EventHandler<TPayload>? OnPropertyWritten;
    public virtual event EventHandler<TData>? OnPropertyChanged;

    public event EventHandler<Exception>? OnErrorEvent;

    public TData? Data { get; protected set; }

    public Nullable<CharacteristicWriteType> WriteType
    {
        get => _characteristic?.WriteType;
        set
        {
            // With no characteristic yet, the lifted comparison null == false is false, so the
            // setter falls through to the null check and does nothing. The getter likewise returns
            // null until a read, write or listen call has looked up the characteristic.
            if (_characteristic?.Properties.HasFlag(CharacteristicPropertyType.WriteWithoutResponse) == false &&
                value.HasValue && value.Value == CharacteristicWriteType.WithoutResponse)
            {
                Logger.Warn("Cannot set WriteType to write characteristic. WriteWithoutResponse not supported by the device");
                // Asking for WithoutResponse on a characteristic that lacks WriteWithoutResponse
                // sets Default instead of keeping the old type.
                _characteristic.WriteType = CharacteristicWriteType.Default;
            }
            else if (_characteristic != null && value != null)
            {
                _characteristic.WriteType = value.Value;
            }
        }
    }

    protected bool WillNotifyIfPossible { get; private set; }
    protected ILogger Logger { get; }

    #region INTERFACE ByteArrayProperty<TData, TPayload>

    /// <summary>
    /// An unsupported property returns default without touching the device. A null read keeps the
    /// previous Data and returns it.
    /// </summary>
    public virtual async Task<TData?> ReadAsync(CancellationToken token = default)
    {
        if (_characteristic == null)
        {
            _characteristic = await GetCharacteristicsIfSupportedAsync();
            if (_characteristic == null)
            {
                Logger.Debug(() => "Could not read value. Product does not support this property.");
                return default(TData);
            }
        }

        int remainingTries = 3;
        while (remainingTries > 0)
        {
            remainingTries--;
            try
            {
                // An already cancelled token raises OperationCanceledException, which is not a
                // TaskCanceledException, so the general catch rethrows it unchanged.
                token.ThrowIfCancellationRequested();
                byte[]? innerData = (await BleScheduler.Instance.EnqueueAsync(() => _characteristic.ReadAsync(token))).Item1;


                if (innerData != null)
                {
                    Logger.Debug(() => "BLE: <--- " + string.Join(string.Empty, innerData.Select(b => b.ToString("X2"))));
                    Data = InnerRead(innerData);
                }
                return Data;
            }
            catch (MalformedDataException e)
            {
                HandleException(e);
                throw;
            }
            catch (ArgumentException e)
            {
                HandleException(e);
                throw new MalformedDataException("Data was malformed", e);
            }
            catch (TaskCanceledException e)
            {
                HandleException(e);
                throw new NoResponseException("No response received", e);
            }
            catch (Exception e)
            {
                HandleException(e);
                throw;
            }
        }
        return default;
    }

    protected abstract TData? InnerRead(byte[] data);

    /// <summary>
    /// An unsupported property returns a failed result with an empty array. InnerWrite runs once,
    /// and OnWillWrite sees the bytes before any attempt. Up to three WritePayloadAsync attempts
    /// follow, stopping at the first success, and only a success triggers OnDidWrite and
    /// OnPropertyWritten. The result carries the encoded bytes either way, and a cancelled token
    /// throws instead of returning.
    /// </summary>
    public async Task<ResultBlockWithException<byte[]>> WriteAsync(TPayload payload, CancellationToken token = new CancellationToken())
    {
        if (_characteristic == null)
        {
            _characteristic = await GetCharacteristicsIfSupportedAsync();
            if (_characteristic == null)
            {
                Logger.Debug(() => "Could not write value. Product does not support this property.");
                return new ResultBlockWithException<byte[]>(false, Array.Empty<byte>());
            }
        }
        token.ThrowIfCancellationRequested();

        var payloadBytes = InnerWrite(payload);

        OnWillWrite(payloadBytes, _characteristic);

        int remainingTries = 3;
        bool success = false;
        while (!success && remainingTries > 0)
        {
            remainingTries--;
            success = await WritePayloadAsync(payloadBytes, _characteristic, token);
        }

        if (success)
        {
            OnDidWrite(payloadBytes, _characteristic);
            OnPropertyWritten?.Invoke(this, payload);
        }

        return new ResultBlockWithException<byte[]>(success, payloadBytes);
    }

    protected abstract byte[] InnerWrite(TPayload result);

    /// <summary>
    /// Subscribes only when the constructor asked for notifications and the characteristic
    /// CanUpdate. StartUpdatesAsync is awaited before the handler is attached, and the return value
    /// tells whether notifications are now active.
    /// </summary>
    public async Task<bool> StartListeningToCharacteristicEventsAsync(CancellationToken token = new CancellationToken())
    {
        if (_characteristic == null)
        {
            _characteristic = await GetCharacteristicsIfSupportedAsync();
            if (_characteristic == null)
            {
                Logger.Debug(() => "Could not write value. Product does not support this property.");
                return false;
            }
        }

        // Clears a source cancelled by an earlier Stop. Left in place, it would make every
        // WritePayloadAsync throw at its check and return false.
        _productDisconnectedDuringWriteCancellationTokenSource = null;

        if (_willNotifyIfPossible && _characteristic.CanUpdate)
        {
            await _characteristic.StartUpdatesAsync(token);
            _characteristic.ValueUpdated += Characteristic_ValueUpdated;
            WillNotifyIfPossible = true;
        }
        else
        {
            Logger.Debug(() => "Will not be notifying anything.");
            WillNotifyIfPossible = false;
        }

        return WillNotifyIfPossible;
    }

    public Task StopListeningToCharacteristicEventsAsync()
    {
        if (_characteristic != null && _willNotifyIfPossible && _characteristic.CanUpdate)
            _characteristic.ValueUpdated -= Characteristic_ValueUpdated;

        // cancel any occurring write when eg product is no longer connected
        _productDisconnectedDuringWriteCancellationTokenSource?.Cancel();

        WillNotifyIfPossible = false;
        return Task.FromResult(true);
    }

    #endregion

    /// <summary>
    /// Holds the shared lock for the whole queued write, so writes from all properties run one at a
    /// time. A cancelled earlier source aborts the write here. Otherwise a fresh source is linked
    /// with token, so either Stop or the caller can cancel the write. Exceptions are logged and
    /// give false, but a cancelled caller token makes the method throw.
    /// </summary>
    protected async Task<bool> WritePayloadAsync(byte[] payload, ICharacteristic characteristic,
        CancellationToken token = new CancellationToken())
    {
        token.ThrowIfCancellationRequested();
        try
        {
            if (characteristic != null)
            {
                using (await ByteArrayPropertyLock.Lock.LockAsync())
                {
                    if (_productDisconnectedDuringWriteCancellationTokenSource != null)
                        _productDisconnectedDuringWriteCancellationTokenSource.Token.ThrowIfCancellationRequested();
                    _productDisconnectedDuringWriteCancellationTokenSource = new CancellationTokenSource();
                    CancellationTokenSource linkedToken = CancellationTokenSource.CreateLinkedTokenSource(token,
                     _productDisconnectedDuringWriteCancellationTokenSource.Token);
                    var resultStatus = await BleScheduler.Instance.EnqueueAsync(() => characteristic.WriteAsync(payload, linkedToken.Token));
                    string arrow = resultStatus == 0 ? " ---> " : " -x-> ";
                    Logger.Debug(() => $"BLE:{arrow}{string.Join(string.Empty, payload.Select(b => b.ToString("X2")))}");
                    return resultStatus == 0;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Warn(ex, $"Failed to WriteAsync to Characteristics");
        }
        token.ThrowIfCancellationRequested();
        return false;
    }

    protected virtual void OnCharacteristicValueUpdated(CharacteristicUpdatedEventArgs e)
    {
    }

    protected virtual void OnWillWrite(byte[] payload, ICharacteristic characteristic)
    {
    }

    protected virtual void OnDidWrite(byte[] payload, ICharacteristic characteristic)
    {
    }

    /// <summary>
    /// Returns the cached characteristic if there is one. Otherwise InnerIsSupported is checked
    /// before the factory runs, so an unsupported product never triggers the lookup.
    /// </summary>
    private async Task<ICharacteristic?> GetCharacteristicsIfSupportedAsync()
    {
        if (_characteristic != null)
        {
            return _characteristic;
        }

        if (InnerIsSupported(_productConfiguration))
        {
            _characteristic = await _characteristicTask();
            return _characteristic;
        }
        return null;
    }

    protected abstract bool InnerIsSupported(PortableAudioCapabilities productConfiguration);

    /// <summary>
    /// Null values are ignored. OnCharacteristicValueUpdated runs before decoding. If the hook or
    /// InnerRead throws, Data keeps its previous value, and the failure is logged and raises
    /// OnErrorEvent with a new, empty Exception instead of the caught one.
    /// </summary>
    private void Characteristic_ValueUpdated(object? sender, CharacteristicUpdatedEventArgs e)
    {
        if (e.Characteristic.Value != null)
        {
            try
            {
                Logger.Debug(() => "BLE: <-!- " + string.Join(string.Empty, e.Characteristic.Value.Select(b => b.ToString("X2"))));
                OnCharacteristicValueUpdated(e);
                Data = InnerRead(e.Characteristic.Value);
                OnPropertyChanged?.Invoke(this, Data);
            }
            catch (Exception exception)
            {
                Logger.Warn(exception, "Failed to read updated characteristic valus");
                OnErrorEvent?.Invoke(this, new Exception());
            }
        }
    }

    private void HandleException(Exception exception)
    {
        Logger.Warn(exception, "Failed reading property");
        OnErrorEvent?.Invoke(this, exception);
    }
}

/// <summary>
/// Declared outside the generic class, so one lock is shared by every closed ByteArrayProperty type
/// instead of one lock per type argument.
/// </summary>
public static class ByteArrayPropertyLock
{
    public static OneApp.Utilities.Threading.AsyncLock Lock { get;  } = new OneApp.Utilities.Threading.AsyncLock();
}
