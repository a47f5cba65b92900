namespace OneApp.Core.Interfaces.Product;
/// <summary>
/// Each light has a setter and a getter. The getters return the enabled state, not a success flag,
/// so a false result does not mean the call failed.
/// </summary>
public interface IProductLightManager
{
	/// <summary>
	/// Sets the led bar state.
	/// </summary>
	Task<bool> SetLedSettingsAsync(bool isEnabled);

	/// <summary>
	/// Returns whether the LED bar is enabled.
	/// </summary>
	Task<bool> GetLedBarStatusAsync();


	/// <summary>
	/// Sets the logo light state.
	/// </summary>
	Task<bool> SetLogoLightAsync(bool isEnabled);

	/// <summary>
	/// Returns whether the logo light is enabled.
	/// </summary>
	Task<bool> GetLogoLightStatusAsync();
}
