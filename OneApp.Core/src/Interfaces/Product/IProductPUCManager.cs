using OneApp.Core.Models.Product.PUC;

namespace OneApp.Core.Interfaces.Product;
/// <summary>
/// Record installs report progress through InstallRecordIdState and the matching change event, not
/// through the bool returned by InstallRecordAsync.
/// </summary>
public interface IProductPUCManager
{
	#region Events

	/// <summary>
	/// Raised with the new install state. GetInstallRecordIdStatusAsync gives the same state on
	/// demand.
	/// </summary>
	event EventHandler<PUCInstallRecordIdState> PUCInstallRecordIdStateChanged;

	#endregion

	#region Properties

	/// <summary>
	/// The state of the PUC install record id.
	/// </summary>
	PUCInstallRecordIdState InstallRecordIdState { get; }

	#endregion

	#region Methods

	/// <summary>
	/// Gets the HDMI source files.
	/// </summary>
	/// <returns>The files.</returns>
	Task<List<PUCFile>> GetFilesAsync();

	/// <summary>
	/// Gets the HDMI source settings.
	/// </summary>
	/// <returns>The Record IDs with state in a list</returns>
	Task<List<PUCSourceSetting>> GetPUCSourceSettingsAsync();

	/// <summary>
	/// Installs the PUC record with the given id.
	/// </summary>
	/// <param name="recordId">The record id</param>
	Task<bool> InstallRecordAsync(string recordId);

	/// <summary>
	/// Sets the specific settings of an HDMI source.
	/// </summary>
	/// <param name="sourceSetting">The sourceSetting</param>
	/// <returns>True if the settings were set, false otherwise.</returns>
	Task<bool> SetPUCSettingsAsync(PUCSourceSetting sourceSetting);

	/// <summary>
	/// Resets the specific PUC Record ID
	/// </summary>
	Task<bool> ResetPUCSettingAsync(string hdmiId);

	/// <summary>
	/// Gets the HDMI install status.
	/// </summary>
	/// <returns>The HDMI install status.</returns>
	Task<PUCInstallRecordIdState> GetInstallRecordIdStatusAsync();

	#endregion
}
