/*
 * Declares projector support for a product: turning projector mode on and off, reading its
 * setting, updating connection details passed as strings, and listing the connection types.
 */
using OneApp.Core.Models.Product.Projector;

namespace OneApp.Core.Interfaces.Product;

public interface IProductProjectorManager
{
	Task<bool> GetProjectorModeEnabledAsync();
	Task<bool> SetProjectorModeEnabledAsync(bool enabled);
	Task<ProjectorSetting> GetProjectorSettingAsync();
	Task<bool> UpdateProjectorSettingsAsync(string connectionType, string projectId, string ipaddress, string port);
	List<string> GetProjectorConnectionTypes();
}
