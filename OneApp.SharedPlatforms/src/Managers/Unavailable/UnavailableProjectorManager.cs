/*
 * Implements IProductProjectorManager with no working behaviour. Each member passes DebugTask a
 * neutral value and its own name via nameof. The async members use ShouldNotBeCalledAsync, while
 * GetProjectorConnectionTypes is synchronous and uses ShouldNotBeCalledValue.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Enums.Product.Projector;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Projector;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable
{
    public class UnavailableProjectorManager : IProductProjectorManager
    {
        public Task<ProjectorSetting> GetProjectorSettingAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(new ProjectorSetting(), functionName: nameof(GetProjectorSettingAsync));
        }

        public Task<bool> GetProjectorModeEnabledAsync()
        {
            // This method passes true, while every other bool-returning member of this class
            // passes false.
            return DebugTask.ShouldNotBeCalledAsync(true, functionName: nameof(GetProjectorModeEnabledAsync));
        }

        public Task<bool> SetProjectorModeEnabledAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetProjectorModeEnabledAsync));
        }

        /// <summary>
        /// The connection type, id, address and port arrive as plain strings and are never parsed
        /// or checked here.
        /// </summary>
        public Task<bool> UpdateProjectorSettingsAsync(string connectionType, string projectId, string ipaddress, string port)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(UpdateProjectorSettingsAsync));
        }

        /// <summary>
        /// Reports failure, since projector mode cannot be set on this product.
        /// </summary>
        public Task<bool> SetProjectorModeEnabledAsync(bool enabled)
        {
            // nameof gives the same text for both SetProjectorModeEnabledAsync overloads, so the
            // name passed cannot tell them apart.
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetProjectorModeEnabledAsync));
        }

        public List<string> GetProjectorConnectionTypes()
        {
            // This member is synchronous, so it uses ShouldNotBeCalledValue with an empty list
            // instead of a task.
            return DebugTask.ShouldNotBeCalledValue(new List<string>(), functionName: nameof(GetProjectorConnectionTypes));
        }
    }
}
