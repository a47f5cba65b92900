/*
 * Implements IProductPUCManager with no working behaviour. Each of the six async methods returns
 * the task from DebugTask.ShouldNotBeCalledAsync, passing a neutral value of its return type (an
 * empty list, false or NotInstalled) and its own name via nameof, so renaming a method keeps the
 * passed name in step. The class keeps no state beyond one event and one get-only property, and no
 * method calls another, so callers may invoke them in any order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.PUC;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable
{
    public class UnavailablePUCManager : IProductPUCManager
    {
        public UnavailablePUCManager()
        {
            PUCInstallRecordIdStateChanged?.Invoke(this, PUCInstallRecordIdState.NotInstalled);
        }
        
        #pragma warning disable 0067
        /// <summary>
        /// Only the constructor raises this event; no other member of this class does.
        /// </summary>
        public event EventHandler<PUCInstallRecordIdState> PUCInstallRecordIdStateChanged;
        #pragma warning restore 0067
        
        /// <summary>
        /// Nothing in this class assigns this property, so it keeps the default value of
        /// PUCInstallRecordIdState.
        /// </summary>
        public PUCInstallRecordIdState InstallRecordIdState { get; }

        public Task<List<PUCFile>> GetFilesAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(new List<PUCFile>(), functionName: nameof(GetFilesAsync));
        }

        public Task<PUCInstallRecordIdState> GetInstallRecordIdStatusAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(PUCInstallRecordIdState.NotInstalled, functionName: nameof(GetInstallRecordIdStatusAsync));
        }

        public Task<List<PUCSourceSetting>> GetPUCSourceSettingsAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(new List<PUCSourceSetting>(), functionName: nameof(GetPUCSourceSettingsAsync));
        }

        public Task<bool> InstallRecordAsync(string recordId)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(InstallRecordAsync));
        }

        public Task<bool> ResetPUCSettingAsync(string hdmiId)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(ResetPUCSettingAsync));
        }

        public Task<bool> SetPUCSettingsAsync(PUCSourceSetting setting)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetPUCSettingsAsync));
        }
    }
}
