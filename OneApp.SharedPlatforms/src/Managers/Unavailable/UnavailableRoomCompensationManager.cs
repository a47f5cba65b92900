/*
 * Placeholder room-compensation manager for products without that feature. CurrentState always
 * reports Init with no error. Each operation forwards to DebugTask.ShouldNotBeCalledAsync, with a
 * fallback where one is given, such as Unknown placements, empty lists or InternalError. The
 * constructor raises the three events with starting values, and Dispose has nothing to release.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableRoomCompensationManager : IProductRoomCompensationManager
{
    public UnavailableRoomCompensationManager()
    {
        StateChanged?.Invoke(this, CurrentState);
        OnAdvancedRoomCompensationStateChanged?.Invoke(this, RoomCompensationStateValueState.NotStarted);
        OnCurrentAdvancedRoomCompensationMeasurementChanged?.Invoke(this, new RoomCompensationCurrentMeasurement());
    }

    /// <summary>
    /// Expression-bodied, so each read returns a new RoomCompensationInfo; compare its State rather
    /// than the reference.
    /// </summary>
    public RoomCompensationInfo CurrentState => new RoomCompensationInfo
    {
        Error = null,
        State = RoomCompensationState.Init
    };

    public event EventHandler<RoomCompensationInfo> StateChanged;
    public event EventHandler<RoomCompensationStateValueState> OnAdvancedRoomCompensationStateChanged;
    public event EventHandler<RoomCompensationCurrentMeasurement> OnCurrentAdvancedRoomCompensationMeasurementChanged;

    /// <summary>
    /// The class holds only event fields, with no subscriptions, handles or timers, so there is
    /// nothing to free.
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// Unknown is passed as the fallback so callers can tell that no microphone details were
    /// obtained.
    /// </summary>
    public Task<RoomCompensationMicrophoneInfo> GetMicrophoneInfoAsync() => DebugTask.ShouldNotBeCalledAsync(RoomCompensationMicrophoneInfo.Unknown);

    public Task<List<MicrophoneState>> GetMicrophoneInputStatesAsync() => DebugTask.ShouldNotBeCalledAsync(new List<MicrophoneState>());

    public Task<bool> CanRoomCompensateAsync() => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// The token is never observed, so cancelling has no effect. The fallback is
    /// ErrorMicSignalMissing rather than a neutral state.
    /// </summary>
    public Task<RoomCompensationProcessState> RunRoomCompensationAsync(CancellationToken cancellationToken) => DebugTask.ShouldNotBeCalledAsync(RoomCompensationProcessState.ErrorMicSignalMissing);

    /// <summary>
    /// Both placement queries fall back to their Unknown values rather than to a concrete
    /// placement.
    /// </summary>
    public Task<RoomCompensationPlacement> GetMozartPlacementAsync() => DebugTask.ShouldNotBeCalledAsync(RoomCompensationPlacement.Unknown);

    public Task<ProductPlacement> GetMozartProductPlacementAsync() => DebugTask.ShouldNotBeCalledAsync(ProductPlacement.Unknown);

    public Task<bool> SetRoomCompensationEnabledAsync(bool enabled) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool> IsRoomCompensationEnabledAsync() => DebugTask.ShouldNotBeCalledAsync<bool>();

    /// <summary>
    /// All arguments are ignored. Any speaker list, preset or latency flag yields InternalError.
    /// </summary>
    public Task<AdvancedRoomCompensationState> RunAdvancedRoomCompensationAsync(List<string> speakers, bool roomCompOnly, int? presetNumber, bool shouldUseLowLatency) =>
        DebugTask.ShouldNotBeCalledAsync(AdvancedRoomCompensationState.InternalError);

    public Task<List<SpeakerItem>> GetSuggestedRoleAssignmentAsync() => DebugTask.ShouldNotBeCalledAsync(new List<SpeakerItem>());

    /// <summary>
    /// No fallback is passed for the nullable Guid, only the type argument.
    /// </summary>
    public Task<Guid?> GetSuggestedRoomCompIdAsync() => DebugTask.ShouldNotBeCalledAsync<Guid?>();

    public Task<RoomCompensationStateValueState?> GetRoomCompensationStateAsync() => DebugTask.ShouldNotBeCalledAsync<RoomCompensationStateValueState?>();

    /// <summary>
    /// Uses the same InternalError fallback as RunAdvancedRoomCompensationAsync, so both report the
    /// same failure state.
    /// </summary>
    public Task<AdvancedRoomCompensationState> GetRoomCompensationInfoAsync() => DebugTask.ShouldNotBeCalledAsync(AdvancedRoomCompensationState.InternalError);
}
