using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.RoomCompensation;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Disposable, because it holds event subscriptions for the state changes below.
/// </summary>
public interface IProductRoomCompensationManager: IDisposable
{
	#region Events

	/// <summary>
	/// Raised with the new RoomCompensationInfo. CurrentState holds the most recent value.
	/// </summary>
	event EventHandler<RoomCompensationInfo> StateChanged;
	/// <summary>
	/// Advanced room compensation reports state separately from basic room compensation.
	/// GetRoomCompensationStateAsync gives the same state on demand.
	/// </summary>
	event EventHandler<RoomCompensationStateValueState> OnAdvancedRoomCompensationStateChanged;
	/// <summary>
	/// Raised as each advanced measurement progresses during RunAdvancedRoomCompensationAsync.
	/// </summary>
	event EventHandler<RoomCompensationCurrentMeasurement> OnCurrentAdvancedRoomCompensationMeasurementChanged;

	#endregion

	#region properties

	/// <summary>
	/// Last known state. It can lag behind the speaker until StateChanged fires.
	/// </summary>
	public RoomCompensationInfo CurrentState { get; }

	#endregion

	/// <summary>
	/// Gets the current microphone information.
	/// </summary>
	/// <returns>The microphone info attached to the product.</returns>
	Task<RoomCompensationMicrophoneInfo> GetMicrophoneInfoAsync();

	/// <summary>
	/// Gets the microphone input states.
	/// </summary>
	/// <returns>A collection of microphone states.</returns>
	Task<List<MicrophoneState>> GetMicrophoneInputStatesAsync();

	/// <summary>
	/// Whether the product can run room compensation.
	/// </summary>
	/// <returns>true if room compensation can be run, false otherwise.</returns>
	Task<bool> CanRoomCompensateAsync();

	/// <summary>
	/// Runs the room compensation process returning the end state.
	/// </summary>
	/// <param name="cancellationToken">The cancellation token.</param>
	/// <returns>The room compensation state</returns>
	Task<RoomCompensationProcessState> RunRoomCompensationAsync(CancellationToken cancellationToken = default);

	/// <summary>
	/// Set room compensation enabled state.
	/// </summary>
	/// <param name="enabled">True to enable room compensation, false otherwise.</param>
	/// <returns>True if the state was set, false otherwise.</returns>
	Task<bool> SetRoomCompensationEnabledAsync(bool enabled);

	/// <summary>
	/// Gets room compensation enabled state.
	/// </summary>
	/// <returns>True if  room compensation is enabled, false otherwise.</returns>
	Task<bool> IsRoomCompensationEnabledAsync();

	/// <summary>
	/// Gets product placement from Mozart.
	/// </summary>
	/// <returns>The product placement.</returns>
	Task<RoomCompensationPlacement> GetMozartPlacementAsync();

	/// <summary>
	/// Gets the product placement from Mozart.
	/// </summary>
	/// <returns>The product placement.</returns>
	Task<ProductPlacement> GetMozartProductPlacementAsync();

	/// <summary>
	/// Runs the ARC process including measuring the speakers
	/// </summary>
	/// <param name="speakers">The speaker Ids</param>
	/// <param name="roomCompOnly">If true only runs ARC</param>
	/// <param name="presetNumber">Preset number to set afterwards</param>
	/// <param name="shouldUseLowLatency">If true will run ARC Lite</param>
	Task<AdvancedRoomCompensationState> RunAdvancedRoomCompensationAsync(List<string> speakers, bool roomCompOnly, int? presetNumber, bool shouldUseLowLatency);

	/// <summary>
	/// Gets the ARC info of the system.
	/// </summary>
	/// <returns>The info about the ARC state of the system.</returns>
	Task<AdvancedRoomCompensationState> GetRoomCompensationInfoAsync();

	/// <summary>
	/// Get the suggested role assignment of the speakers
	/// </summary>
	Task<List<SpeakerItem>> GetSuggestedRoleAssignmentAsync();

	/// <summary>
	/// Get RoomCompId Guid
	/// </summary>
	Task<Guid?> GetSuggestedRoomCompIdAsync();

	/// <summary>
	/// Get ARC Room Compensation state
	/// </summary>
	Task<RoomCompensationStateValueState?> GetRoomCompensationStateAsync();
}
