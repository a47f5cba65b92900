using OneApp.Core.Models.Product.Powerlink;

namespace OneApp.Core.Interfaces.Product;
/// <summary>
/// Both calls operate on the full PowerlinkSettings object, so updating one field means reading,
/// modifying and writing the whole object.
/// </summary>
public interface IProductPowerlinkManager
{
	/// <summary>
	/// Retrieves the current Powerling Settings from the Central or Speaker.
	/// </summary>
	/// <returns>
	/// PowerlinkSettings
	/// </returns>
	Task<PowerlinkSettings> GetPowerLinkSettingsAsync();

	/// <summary>
	/// Updates the Powerling Settings from the Central or Speaker.
	/// </summary>
	Task<bool> SetPowerLinkSettingsAsync(PowerlinkSettings powerlinkSettings);
}
