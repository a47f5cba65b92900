using OneApp.Core.Models.Product.RemoteControl;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Manages all Remote Control related features
/// </summary>
public interface IProductRemoteControlManager
{
	#region Events

	/// <summary>
	/// Triggered when the pairing has changed
	/// </summary>
	event EventHandler<EventArgs> PairingChanged;

	/// <summary>
	/// Triggered when pairing was made successful
	/// </summary>
	event EventHandler<string> Paired;

	#endregion

	#region Properties

	/// <summary>
	/// Gets the pairing.
	/// </summary>
	RemoteControlPairingStatus Pairing { get; }

	#endregion

	#region Methods

	/// <summary>
	/// Starts bluetooth pairing mode.
	/// </summary>
	Task<bool> InitPairingAsync();

	/// <summary>
	/// Gets the BluetoothPairings.
	/// </summary>
	/// <returns>All paired Bluetooth Remote controlls.</returns>
	Task<List<RemoteControlPairingItem>> GetBluetoothPairingsAsync();

	/// <summary>
	/// Is a physical Remote Control paired
	/// </summary>
	/// <param name="useCachedValue">If set to true, will only check the cached pairings</param>
	/// <returns>False if no physical Remote Control is paired</returns>
	Task<bool> IsRemoteControlPairedAsync(bool useCachedValue = false);

	/// <summary>
	/// Sets the pairing mode.
	/// </summary>
	/// <param name="pairingMode">if set to <c>true</c> [pairing mode].</param>
	Task<bool> SetPairingModeAsync(bool pairingMode);

	/// <summary>
	/// Deletes the pairing asynchronous.
	/// </summary>
	/// <param name="macAddress">The mac address of the paired item.</param>
	Task<bool> DeletePairingAsync(string macAddress);

	/// <summary>
	/// Get Configure Remote Items
	/// </summary>
	/// <returns>List of Remote Control Configuration items</returns>
	Task<List<RemoteControlConfigureItem>> GetConfigureRemoteItemsAsync();

	/// <summary>
	/// Move a Remote Item
	/// </summary>
	/// <param name="id">Id of item to move</param>
	/// <param name="parentId">ParentId of parent</param>
	/// <param name="nextId">Id to insert before.</param>
	/// <returns>True if move works, else False</returns>
	Task<bool> MoveRemoteItemAsync(string id, string parentId, string nextId);

	/// <summary>
	/// Update name of a Remote Item
	/// </summary>
	/// <param name="id">Id of item to move</param>
	/// <param name="name">New name of item</param>
	/// <returns>True if update works, else False</returns>
	Task<bool> UpdateRemoteItemNameAsync(string id, string name);

	/// <summary>
	/// Updates the enablement of a Remote Item
	/// </summary>
	/// <param name="id">Remote Item ID</param>
	/// <param name="enable">Whether to enable or disable the item</param>
	/// <returns>True if enablement worked, else False</returns>
	Task<bool> UpdateRemoteItemEnableAsync(string id, bool enable);

	/// <summary>
	/// Updates the action of a Remote Item
	/// </summary>
	/// <param name="id">Remote Item ID</param>
	/// <param name="contentId">Id of content</param>
	/// <returns>True if action worked, else False</returns>
	Task<bool> UpdateRemoteItemActionAsync(string id, string contentId);
	#endregion
}
