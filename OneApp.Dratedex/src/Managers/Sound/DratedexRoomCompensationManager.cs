/*
 * Runs a room compensation measurement on a zone through the zone API and reports its progress
 * from the notification stream. RunRoomCompensationAsync subscribes to notifications, clears the
 * active and stored compensations, creates a new item, moves it to measuring and then waits up to
 * 15 seconds for the notification handler to report a terminal state. On success it activates the
 * id taken from the latest notification. CurrentState is written both by the run and by the
 * notification handler, and each change raises StateChanged. Enabling is refused; disabling
 * deactivates the current compensation, and the advanced and placement members only return fixed
 * fallback values.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.Sound.RoomCompensation;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Notification;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Managers;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Logging;
using OneApp.Utilities;
using OneApp.Utilities.Threading;
using ErrorCodes = OneApp.Dratedex.Api.Types.RoomCompensationErrorCode;
using RoomCompensationStateNotification = OneApp.Dratedex.Api.Notification.Notifications.RoomCompensationNotification;
using RoomCompensationStateInfo = OneApp.Dratedex.Api.Notification.Notifications.RoomCompensationStateInfo;
using RoomCompensationError = OneApp.Dratedex.Api.Notification.Notifications.RoomCompensationError;
using System.Diagnostics.CodeAnalysis;
using OneApp.Core.Models.Notification.Notifications;

namespace OneApp.Dratedex.Managers.Sound;

public class DratedexRoomCompensationManager : RoomCompensationManagerBase, IProductRoomCompensationManager, IDisposable
{
    /// <summary>
    /// The limit applies only to the wait after setup: the clear, create and start requests before
    /// it are not counted, and the wait then lasts at most 15000 ms, which is 15 s.
    /// </summary>
    private const int _timeoutForRoomCompensationCompletionInMs = 15000;
    private const int _delayBetweenProgressChecksInMs = 200;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DratedexRoomCompensationManager));

    private readonly ZoneApi _zoneApi;
    private readonly IRalvinexNotifyClient _notificationClient;

    /// <summary>
    /// Serializes SetRoomCompensationEnabledAsync so that two enable or disable calls never send
    /// their requests at the same time.
    /// </summary>
    protected AsyncLock EnableAsyncLock { get; } = new();

    /// <summary>
    /// Guards _isSubscribed so that the notification handler is attached at most once per run.
    /// </summary>
    private readonly Lock _subscriptionLock = new();

    private RoomCompensationInfo _currentState;
    private bool _isSubscribed = false;

    /// <summary>
    /// Reset to empty at the start of each run and overwritten by every notification;
    /// ActivateRoomCompensationAsync uses whatever id the last notification carried.
    /// </summary>
    private string _roomCompensationId;
    /// <summary>
    /// A new source is made for each run. It is completed with false when setup fails, with true
    /// when a terminal state arrives, or canceled through the caller's token.
    /// </summary>
    private TaskCompletionSource<bool> _performingRCCompletionSource;

    public DratedexRoomCompensationManager(ZoneApi zoneApi, IRalvinexNotifyClient notificationClient)
    {
        _zoneApi = zoneApi;
        _notificationClient = notificationClient;

        OnAdvancedRoomCompensationStateChanged?.Invoke(this, RoomCompensationStateValueState.Unavailable);
        OnCurrentAdvancedRoomCompensationMeasurementChanged?.Invoke(this, new RoomCompensationCurrentMeasurement());
    }

    public event EventHandler<RoomCompensationInfo>? StateChanged;

    public event EventHandler<RoomCompensationStateValueState>? OnAdvancedRoomCompensationStateChanged;

    public event EventHandler<RoomCompensationCurrentMeasurement>? OnCurrentAdvancedRoomCompensationMeasurementChanged;

    /// <summary>
    /// The setter raises StateChanged only when the new value differs from the old one as judged by
    /// Equals, so repeated identical states produce no event.
    /// </summary>
    public RoomCompensationInfo CurrentState
    {
        get => _currentState;
        private set
        {
            if (!Equals(_currentState, value))
            {
                _currentState = value;
                StateChanged?.Invoke(this, CurrentState);
            }
        }
    }

    public Task<RoomCompensationMicrophoneInfo> GetMicrophoneInfoAsync()
    {
        // Returns Unknown immediately without contacting the product.
        return Task.FromResult(RoomCompensationMicrophoneInfo.Unknown);
    }

    public async Task<bool> CanRoomCompensateAsync()
    {
        // GetRoomCompensationListAsync throws when the list cannot be read, so this method
        // propagates that exception instead of returning false.
        var list = await GetRoomCompensationListAsync();
        return list?.Links != null;
    }

    /// <summary>
    /// A false wait result becomes Failed. Otherwise the outcome is read from CurrentState, because
    /// the completion source is set to true for both the Complete and the Failed device states. Any
    /// exception that is not a TaskCanceledException, including another OperationCanceledException,
    /// ends as Failed.
    /// </summary>
    public async Task<RoomCompensationProcessState> RunRoomCompensationAsync(CancellationToken cancellationToken)
    {
        try
        {
            var didPerform = await StartAndWaitRoomCompensationAsync(cancellationToken);
            if (!didPerform)
            {
                return RoomCompensationProcessState.Failed;
            }

            return GetResultRoomCompensationState(CurrentState);
        }
        catch (TaskCanceledException e)
        {
            _logger.Warn($"Cancelled running room compensation, ex: {e.Message}");
            return RoomCompensationProcessState.Cancelled;
        }
        catch (Exception e)
        {
            _logger.Warn(e, $"Failed running room compensation");
            return RoomCompensationProcessState.Failed;
        }
    }

    /// <summary>
    /// This member and the following ones up to GetRoomCompensationInfoAsync do not contact the
    /// product; each passes a fixed fallback value to DebugTask.ShouldNotBeCalledAsync.
    /// </summary>
    public Task<List<MicrophoneState>> GetMicrophoneInputStatesAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<List<MicrophoneState>>(new List<MicrophoneState>());
    }

    public Task<RoomCompensationPlacement> GetMozartPlacementAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<RoomCompensationPlacement>(RoomCompensationPlacement.Unknown);
    }

    public Task<ProductPlacement> GetMozartProductPlacementAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<ProductPlacement>(ProductPlacement.SceneUnknown);
    }

    public Task<AdvancedRoomCompensationState> RunAdvancedRoomCompensationAsync(List<string>? speakers, bool roomCompOnly, int? presetNumber, bool shouldUseLowLatency)
    {
        return DebugTask.ShouldNotBeCalledAsync<AdvancedRoomCompensationState>(AdvancedRoomCompensationState.Unavailable);
    }

    public Task<List<SpeakerItem>?> GetSuggestedRoleAssignmentAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<List<SpeakerItem>?>(new List<SpeakerItem>());
    }

    public Task<Guid?> GetSuggestedRoomCompIdAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<Guid?>(null);
    }

    public Task<RoomCompensationStateValueState?> GetRoomCompensationStateAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<RoomCompensationStateValueState?>(null);
    }

    public Task<AdvancedRoomCompensationState> GetRoomCompensationInfoAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<AdvancedRoomCompensationState>(AdvancedRoomCompensationState.NotStarted);
    }

    /// <summary>
    /// Enabling is logged and returns false without any request. Disabling sends the clear-active
    /// request and returns whether it succeeded.
    /// </summary>
    public async Task<bool> SetRoomCompensationEnabledAsync(bool enabled)
    {
        using var _ = await EnableAsyncLock.LockAsync();

        if (enabled)
        {
            _logger.Info("Enabling room compensation for BNR is not supported. Disabling/clearing the active one is possible.");
            return false;
        }

        return await ClearActiveRoomCompensationAsync();
    }

    public async Task<bool> IsRoomCompensationEnabledAsync()
    {
        var rooms = await GetRoomCompensationListAsync();
        // Enabled means the list names a non-empty Active id; an empty or null Active reads as
        // disabled, and a failure to read the list throws.
        return !string.IsNullOrEmpty(rooms.Active);
    }

    /// <summary>
    /// Has no resources to release here; the notification handler is detached in the finally block
    /// of StartAndWaitRoomCompensationAsync.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Throws a plain Exception when the zone API or the request is null, or when the response is
    /// unsuccessful, so callers must either catch or propagate it.
    /// </summary>
    private async Task<RoomCompensationList> GetRoomCompensationListAsync()
    {
        var request = _zoneApi?.RoomCompensationResource.BuildGetRoomCompensationListRequest();
        if (request is null)
        {
            throw new Exception();
        }

        var response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _logger.Warn($"Failed to obtain room compensation list: {response.Error?.ToLogString()}");
            throw new Exception();
        }

        return response.Body();
    }

    /// <summary>
    /// The list is read before deactivation, so the deletions work from that snapshot. The result
    /// of the clear-active request is ignored, and failed deletions are only logged.
    /// </summary>
    private async Task ClearRoomCompensationListAsync()
    {
        var list = await GetRoomCompensationListAsync();

        // This will clear the active one
        await ClearActiveRoomCompensationAsync();

        if (list.RoomCopensations is null)
        {
            return;
        }
        
        foreach (var item in list.RoomCopensations)
        {
            await DeleteRoomCompensationAsync(item);
        }
    }
    
    /// <summary>
    /// The handler is attached and the client starts listening before the run begins, so that
    /// states arriving during setup are not missed. The finally block detaches the handler on every
    /// exit, including exceptions and cancellation. The return value does not reflect whether
    /// activation succeeded.
    /// </summary>
    private async Task<bool> StartAndWaitRoomCompensationAsync(CancellationToken cancellationtoken = default)
    {
        try
        {
            StartListeningForStateChanges();
            // The states come only on the notification stream; a product in setup has no connection in
            // use that opened it (an open stream is kept as it is).
            _notificationClient.StartListening();
            var didPerform = await PerformRoomCompensationAsync(cancellationtoken);
            if (didPerform.IsSuccess)
            {
                await ActivateRoomCompensationAsync(_roomCompensationId);
            }

            return didPerform.IsSuccess;
        }
        finally
        {
            StopListeningForStateChanges();
        }
    }

    private async Task<TaskResultBlock<bool>> PerformRoomCompensationAsync(CancellationToken cancellationtoken = default)
    {
        try
        {
            // Reset before the run so that an id from a previous run is not reused; only
            // notifications from this run refill it.
            _roomCompensationId = string.Empty;
            CurrentState = new RoomCompensationInfo { Error = default, State = RoomCompensationState.Start };
            // Created before the token registration below, so SetCancelResult finds this run's
            // source. If the token is already canceled, Register runs the callback at once and the
            // setup steps below still execute.
            _performingRCCompletionSource = new TaskCompletionSource<bool>();

            cancellationtoken.Register(SetCancelResult);

            _logger.Info("Clearing old room compensation");

            // Any exception thrown here or by CreateRoomCompensationAsync falls through to the
            // catch block, which completes the source with false.
            await ClearRoomCompensationListAsync();

            _logger.Info("Create and getting room compensation status");
            var roomCompensation = await CreateRoomCompensationAsync();

            // Only a fresh item in the Init state is started. An empty item returned by
            // CreateRoomCompensationAsync, or any other state, takes the bad-start branch.
            if (roomCompensation.MeasurementState?.State == Dratedex.Api.Types.RoomCompensationState.Init)
            {
                _logger.Info("Initiate room compensation");
                var didStart = await InitiateRoomCompensationAsync(roomCompensation);
                if (didStart is false)
                {
                    // Completing with false here ends the wait at once instead of letting it run
                    // until the timeout.
                    _performingRCCompletionSource.TrySetResult(false);
                }
            }
            else
            {
                _logger.Info($"Is in a bad starting RC state.");
                _performingRCCompletionSource.TrySetResult(false);
            }
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, $"Failed running RoomCompensation");
            // The null-conditional is needed because an exception raised before the assignment
            // above, for example from a StateChanged handler, can leave the field null.
            _performingRCCompletionSource?.TrySetResult(false);
        }

        var timeout = TimeSpan.FromMilliseconds(_timeoutForRoomCompensationCompletionInMs);
        // A null source, possible only when no earlier run created one, yields a false result
        // without waiting. Otherwise the wait ends on a result, a cancellation, the token or the
        // timeout.
        return _performingRCCompletionSource is null 
            ? new TaskResultBlock<bool>(false, false)
            : await _performingRCCompletionSource.Task.WaitWithTimeoutAsync(timeout, cancellationtoken);
    }

    /// <summary>
    /// Uses the Try form, so whichever of result or cancellation reaches the source first is kept
    /// and the later one is ignored.
    /// </summary>
    void SetCancelResult()
    {
        _performingRCCompletionSource?.TrySetCanceled();
    }
    
    /// <summary>
    /// The list is fetched again after the clear, and its links are used to build the create
    /// request with the name "App". An empty item is returned when the list has no links or no
    /// request can be built, and an unsuccessful response throws.
    /// </summary>
    private async Task<RoomCompensationItem> CreateRoomCompensationAsync()
    {
        var list = await GetRoomCompensationListAsync();
        if (list.Links is not null)
        {
            var request = list.BuildCreateRoomCompensationRequest("App");
            if (request is null)
            {
                return new RoomCompensationItem();
            }

            var response = await request.ExecuteAsync();
            if (!response.IsSuccessful)
            {
                _logger.Warn($"Failed to obtain room compensation list: {response.Error?.ToLogString()}");
                throw new Exception();
            }

            var created = response.Body();
            _logger.Info($"Room compensation item creaated with id: {created.Id}");

            return created;
        }

        return new RoomCompensationItem();
    }

    /// <summary>
    /// Asks the device to move the item to Measuring. It returns false when no request can be
    /// built, when the response fails or when an exception occurs, so it never throws. Later
    /// progress arrives only through notifications.
    /// </summary>
    private async Task<bool> InitiateRoomCompensationAsync(RoomCompensationItem roomCompensation)
    {
        try
        {
            var request = roomCompensation.BuildModifyStateRequest(Dratedex.Api.Types.RoomCompensationState.Measuring);
            if (request is null)
            {
                return false;
            }

            _logger.Info($"Start room compensation with id: {roomCompensation.Id}");
            var response = await request.ExecuteAsync();
            if (!response.IsSuccessful)
            {
                _logger.Warn($"Failed to start room compensation {response.Error?.ToLogString()} with id: {roomCompensation.Id}");
            }

            return response.IsSuccessful;
        }
        catch (Exception e)
        {
            _logger.Warn($"Failed to start room compensation {e}");
            return false;
        }
    }

    /// <summary>
    /// Failures are logged only; they are neither thrown nor returned, so the run still counts as
    /// performed.
    /// </summary>
    private async Task ActivateRoomCompensationAsync(string roomCompensationId)
    {
        var request = _zoneApi?.RoomCompensationResource.BuildActivateRoomCompensationRequest(roomCompensationId);
        if (request is null)
        {
            _logger.Info("Failed to build activation room compensation request");
            return;
        }

        var response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _logger.Warn($"Failed to activate room compensation: {response.Error?.ToLogString()}");
        }
    }

    /// <summary>
    /// An activate request with an empty id is how this code deactivates the current compensation.
    /// Returns false on a build failure, an unsuccessful response or an exception.
    /// </summary>
    private async Task<bool> ClearActiveRoomCompensationAsync()
    {
        try
        {
            var request = _zoneApi?.RoomCompensationResource.BuildActivateRoomCompensationRequest(string.Empty);
            if (request is null)
            {
                _logger.Info("Failed to build clear active room compensation request");
                return false;
            }

            var response = await request.ExecuteAsync();
            if (!response.IsSuccessful)
            {
                _logger.Warn($"Failed to clear active room compensation: {response.Error?.ToLogString()}");
            }

            return response.IsSuccessful;
        }
        catch (Exception e)
        {
            _logger.Warn(e, $"Failed to clear active room compensation");
            return false;
        }
    }

    /// <summary>
    /// Items that offer no delete request are skipped silently.
    /// </summary>
    private async Task DeleteRoomCompensationAsync(RoomCompensationItem item)
    {
        var request = item.BuildDeleteRequest();
        if (request is not null)
        {
            var response = await request.ExecuteAsync();
            if (!response.IsSuccessful)
            {
                _logger.Warn($"Failed to remove room compensation {response.Error?.ToLogString()} with id: {item.Id}");
            }
        }
    }

    /// <summary>
    /// A null stateInfo gives a null Error and the Available state through the default arms. For
    /// example, Measuring with no error becomes {Analyzing, null}.
    /// </summary>
    private RoomCompensationInfo Convert(RoomCompensationStateInfo? stateInfo)
    {
        return new RoomCompensationInfo
        {
            Error = Convert(stateInfo?.Error),
            State = Convert(stateInfo?.State)
        };
    }

    private RoomCompensationErrorState? Convert(RoomCompensationError? error)
    {
        if (error is null)
        {
            return null;
        }

        // Any code not listed falls back to ProcessError.
        return error.Code switch
        {
            ErrorCodes.BackgroundNoise => RoomCompensationErrorState.BackgroundNoise,
            ErrorCodes.NoSoundFromMic => RoomCompensationErrorState.NoSoundFromMic,
            ErrorCodes.ProcessError => RoomCompensationErrorState.ProcessError,
            _ => RoomCompensationErrorState.ProcessError
        };
    }

    private RoomCompensationState Convert(OneApp.Dratedex.Api.Types.RoomCompensationState? state)
    {
        // A null or unlisted device state maps to Available. Complete maps to
        // OutputSuccessfullyUpdated and Failed maps to ApplicationFailed; these are the two states
        // that SetResultIfAny treats as terminal.
        return state switch
        {
            OneApp.Dratedex.Api.Types.RoomCompensationState.Complete => RoomCompensationState.OutputSuccessfullyUpdated,
            OneApp.Dratedex.Api.Types.RoomCompensationState.Failed => RoomCompensationState.ApplicationFailed,
            OneApp.Dratedex.Api.Types.RoomCompensationState.Init => RoomCompensationState.Available,
            OneApp.Dratedex.Api.Types.RoomCompensationState.Measured => RoomCompensationState.Validating,
            OneApp.Dratedex.Api.Types.RoomCompensationState.Measuring => RoomCompensationState.Analyzing,
            OneApp.Dratedex.Api.Types.RoomCompensationState.Preparing => RoomCompensationState.Start,
            _ => RoomCompensationState.Available
        };
    }

    private void StartListeningForStateChanges()
    {
        // Unlocked fast path; the check is repeated inside the lock so that only one caller sets
        // the flag and attaches the handler.
        if (_isSubscribed)
        {
            return;
        }

        using (_subscriptionLock.EnterScope())
        {
            if (_isSubscribed)
            {
                return;
            }

            _isSubscribed = true;
        }

        _notificationClient.RoomCompensationNotification += HandleRoomCompensationNotification;
    }

    /// <summary>
    /// Clears the flag and detaches the handler unconditionally, so a later run can subscribe
    /// again.
    /// </summary>
    private void StopListeningForStateChanges()
    {
        using (_subscriptionLock.EnterScope())
        {
            _isSubscribed = false;
        }

        _notificationClient.RoomCompensationNotification -= HandleRoomCompensationNotification;
    }

    /// <summary>
    /// Every notification overwrites CurrentState and _roomCompensationId without comparing its id
    /// to the item this run created.
    /// </summary>
    void HandleRoomCompensationNotification(object? sender, NotificationEventArgs<RoomCompensationStateNotification> e)
    {
        var notification = e.Notification;
        if (notification is not null)
        {
            CurrentState = Convert(notification.Data.StateInfo);
            _roomCompensationId = notification.Data.Id;
            SetResultIfAny(CurrentState);
        }
    }

    private void LogRoomCompensationInfo()
    {
        // A null Error is logged as "no_error".
        var errorString = CurrentState.Error is { } error ? error.ToString() : "no_error";
        _logger.Info($"Current room compensation state: state={CurrentState.State}, error={errorString}");
    }

    /// <summary>
    /// Only the two terminal states complete the wait. Success drops any error, while failure keeps
    /// it. For example, Complete arriving with BackgroundNoise first sets
    /// {OutputSuccessfullyUpdated, BackgroundNoise} and then {OutputSuccessfullyUpdated, null}.
    /// Later terminal notifications leave the completed source unchanged.
    /// </summary>
    void SetResultIfAny(RoomCompensationInfo info)
    {
        LogRoomCompensationInfo();
        if (info.State is RoomCompensationState.OutputSuccessfullyUpdated or RoomCompensationState.ApplicationFailed)
        {
            switch (info.State)
            {
                case RoomCompensationState.ApplicationFailed:
                    CurrentState = new RoomCompensationInfo { State = RoomCompensationState.ApplicationFailed, Error = info.Error };
                    break;
                case RoomCompensationState.OutputSuccessfullyUpdated:
                    CurrentState = new RoomCompensationInfo { State = RoomCompensationState.OutputSuccessfullyUpdated, Error = null };
                    break;
            }

            _performingRCCompletionSource?.TrySetResult(true);
        }
    }
}
