using OneApp.Core.Models.Product.Power;

namespace OneApp.Core.Interfaces.Product;
/// <summary>
/// OnStandbyChanged carries the new standby flag.
/// </summary>
public interface IProductPowerManager
{
	/// <summary>
	/// The bool argument is the new standby state.
	/// </summary>
	event EventHandler<bool> OnStandbyChanged;

	/// <summary>
	/// Gets the ProductStatus info
	/// </summary>
	/// <returns>
	/// Product status info
	/// </returns>
	Task<ProductPowerState> GetPowerStateAsync();

	/// <summary>
	/// Enter Standby
	/// </summary>
	/// <returns>True if success, otherwise false.</returns>
	Task<bool> EnterStandbyAsync();

	/// <summary>
	/// Enter all Standby
	/// </summary>
	/// <returns>True if success, otherwise false.</returns>
	Task<bool> EnterAllStandbyAsync();

	/// <summary>
	/// Enter reboot
	/// </summary>
	/// <returns>True if success, otherwise false.</returns>
	Task<bool> EnterRebootAsync();

	/// <summary>
	/// Tell the speaker to play a random track
	/// </summary>
	Task ActivateSpeakerAsync();

	/// <summary>
	/// Gets Standby Settings
	/// </summary>
	/// <returns>
	/// use int? instead of bool so it can hold NULL.
	/// Some speaker have no knowledge of standby settings,
	/// </returns>
	Task<int?> GetStandbySettingsAsync();

	/// <summary>
	/// Sets Standby Settings
	/// </summary>
	/// <returns>True if success, otherwise false.</returns>
	Task<bool> SetStandbySettingsAsync(bool value);

	/// <summary>
	/// Gets the WirelessCharging State
	/// </summary>
	/// <returns>
	/// use bool? instead of bool so it can hold NULL.
	/// Some speaker have no knowledge of Wireless Charging, either way return null
	/// </returns>
	Task<bool?> GetWirelessChargingEnabledAsync();

	/// <summary>
	/// Sets WirelessCharging enabled or not
	/// </summary>
	/// <returns>True if success, otherwise false.</returns>

	Task<bool> SetWirelessChargingEnabledAsync(bool enabled);

	/// <summary>
	/// Get the Auto On Off Mode of the Speaker.
	/// Either use the new mode or the old mode.
	/// </summary>
	Task<bool?> GetAutoOnOffStatusAsync();
	/// <summary>
	/// Sets the auto on/off mode. GetAutoOnOffStatusAsync returns null when the speaker does not
	/// report this mode.
	/// </summary>
	Task<bool> SetAutoOnOffStatusAsync(bool enabled);

	/// <summary>
	/// Get the Auto On Off Timer values of the Speaker.
	/// </summary>
	Task<AutoOnOffTimerValues> GetAutoOnOffTimerAsync(CancellationToken token = default);
	/// <summary>
	/// Writes the same AutoOnOffTimerValues shape that GetAutoOnOffTimerAsync reads, so a value can
	/// be read, modified and written back.
	/// </summary>
	Task<bool> SetAutoOnOffTimerAsync(AutoOnOffTimerValues value, CancellationToken token = default);

}
