/*
 * Raises a single change event when the shared Bluetooth LE adapter moves into or out of the On
 * state, and exposes the adapter's on and supported flags. Subclasses get lazily resolved
 * permission and dialog services, plus a helper that tells the user Bluetooth is unavailable.
 */
using OneApp.Core.Interfaces.Services;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.Strings;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace OneApp.Application.Managers;

public abstract class BluetoothManagerBase
{
	public event EventHandler? IsBluetoothTurnedOnChanged;
	public bool IsBluetoothTurnedOn => CrossBluetoothLE.Current.IsOn;
	public bool IsBLESupportedOnDevice => CrossBluetoothLE.Current.IsAvailable;

	/// <summary>
	/// Lazy wrappers defer resolving these services until a subclass first uses the
	/// PermissionManager or Dialog property.
	/// </summary>
	private readonly Lazy<IPermissionManager> _permissionManager;
	private readonly Lazy<IDialogService> _dialogService;

	protected IPermissionManager PermissionManager => _permissionManager.Value;
	protected IDialogService Dialog => _dialogService.Value;

	public BluetoothManagerBase(Lazy<IPermissionManager> permissionManager, Lazy<IDialogService> dialogService)
	{
		_permissionManager = permissionManager;
		_dialogService = dialogService;

		// Subscribes to the process-wide adapter, so every instance receives every state change.
		CrossBluetoothLE.Current.StateChanged += OnBluetoothStateChanged;
	}

	protected async Task InformUserBluetoothIsNotSupportedAsync()
	{
		await Dialog.ShowMessageAsync(FeatureResources.DialogBluetoothNotAvailableText);
	}

	private void OnBluetoothStateChanged(object? sender, BluetoothStateChangedArgs e)
	{
		// Other transitions are ignored, so Off to TurningOn raises nothing, while On to
		// TurningOff and TurningOn to On each raise the event once.
		if (e.NewState == BluetoothState.On || e.OldState == BluetoothState.On)
		{
			IsBluetoothTurnedOnChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
