using OneApp.Core.Events;
using OneApp.Core.Models.Product.InputSignal;

namespace OneApp.Core.Interfaces.Product;
/// <summary>
/// Exposes the input signal as a one-off query plus a change event. Callers that need current state
/// should read once and then follow OnStateChanged.
/// </summary>
public interface IProductInputSignalManager
{
	#region Events

	/// <summary>
	/// Notifies when the state of the input signal changes.
	/// Event args contains the new state.
	/// </summary>
	event EventHandler<EventArg<InputSignalInfo>> OnStateChanged;

	#endregion

	#region Methods

	/// <summary>
	/// Gets the input signal info.
	/// </summary>
	/// <returns>The input signal info.</returns>
	Task<InputSignalInfo> GetInputSignalInfoAsync();

	#endregion
}
