/*
 * Implements IProductPresetManager with no working behaviour. Each of its ten methods returns the
 * task from DebugTask.ShouldNotBeCalledAsync and passes its own name via nameof. The two getters
 * pass a new empty dictionary, and the trigger and every preset setter pass false. No argument is
 * read, including the optional AtmosphereSettings, and no state is kept, so calls may come in any
 * order or be repeated.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Preset;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable
{
    public class UnavailablePresetManager : IProductPresetManager
    {
        /// <summary>
        /// Nothing in this class assigns this property, so it always reads false.
        /// </summary>
        public bool IsSupported { get; }
        
        public Task<Dictionary<PresetKey, PresetData>> GetPresetsAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(new Dictionary<PresetKey, PresetData>(), functionName: nameof(GetPresetsAsync));
        }

        /// <summary>
        /// presetNumber is not checked, so any value, including zero or a negative number, reaches
        /// the same call.
        /// </summary>
        public Task<bool> TriggerPresetAsync(int presetNumber)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(TriggerPresetAsync));
        }

        /// <summary>
        /// The optional atmosphereSettings defaults to null, which is accepted like any other value
        /// because this method never reads it; the same holds for the other preset setters.
        /// </summary>
        public Task<bool> SetNetRadioPresetAsync(int presetNumber, string netradioId, string title, AtmosphereSettings atmosphereSettings = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetNetRadioPresetAsync));
        }

        public Task<bool> SetPlaylistPresetAsync(int presetNumber, string playlistId, string title, MusicProviderTypesEnum musicProviderType, AtmosphereSettings atmosphereSettings = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetPlaylistPresetAsync));
        }

        public Task<bool> SetFlowPresetAsync(int presetNumber, string id, string title, AtmosphereSettings atmosphereSettings = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetFlowPresetAsync));
        }

        public Task<bool> SetStandbyPresetAsync(int presetNumber, string title, AtmosphereSettings atmosphereSettings = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetStandbyPresetAsync));
        }

        public Task<bool> SetSourcePresetAsync(int presetNumber, string id, string title, AtmosphereSettings atmosphereSettings = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetSourcePresetAsync));
        }

        /// <summary>
        /// A new empty dictionary keyed by string is passed on every call, matching the
        /// Dictionary&lt;string, ContentItemData&gt; return type.
        /// </summary>
        public Task<Dictionary<string, ContentItemData>> GetContentsAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(new Dictionary<string, ContentItemData>(), functionName: nameof(GetContentsAsync));
        }

        public Task<bool> SetNoContentPresetAsync(int presetNumber, string title, AtmosphereSettings atmosphereSettings = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetNoContentPresetAsync));
        }

        public Task<bool> SetActionPresetAsync(int presetNumber, string title, PresetAction action, AtmosphereSettings atmosphereSettings = null)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetActionPresetAsync));
        }
    }
}
