using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Preset;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// Check IsSupported before calling any other member. Each Set*PresetAsync method overwrites
/// whatever preset is stored at presetNumber with a different kind of content: playlist, flow,
/// source, standby, no content, action or net radio. Only the title and the optional
/// AtmosphereSettings are shared across all of them. The same preset numbering is used by
/// TriggerPresetAsync, which plays whatever the slot holds. Callers that want to know what a slot
/// currently holds should use GetPresetsAsync, which maps PresetKey to PresetData, or
/// GetContentsAsync, which lists available content by string id. SetActionPresetAsync accepts
/// atmosphereSettings only to keep the same signature, since its own documentation says the value
/// does nothing. Every setter returns false when the replacement fails, and nothing in these
/// signatures shows any rollback of a slot after a failed replacement.
/// </summary>
public interface IProductPresetManager
{
	#region Properties

	/// <summary>
	/// Gets if the product supports the preset manager.
	/// </summary>
	bool IsSupported { get; }

	#endregion

	#region Methods

	/// <summary>
	/// Gets the product presets.
	/// </summary>
	/// <returns>A dictionary with the presets and the content that represents it.</returns>
	Task<Dictionary<PresetKey, PresetData>> GetPresetsAsync();

	/// <summary>
	/// Gets the contents from the product.
	/// </summary>
	/// <returns>A dictionary with the contents of the product.</returns>
	Task<Dictionary<string, ContentItemData>> GetContentsAsync();

	/// <summary>
	/// Triggers play of the presetnumber
	/// </summary>
	/// <param name="presetNumber"></param>
	/// <returns>true if success, else false</returns>
	Task<bool> TriggerPresetAsync(int presetNumber);

	/// <summary>
	/// Replaces a factory preset.
	/// </summary>
	/// <param name="presetNumber">The product preset number.</param>
	/// <param name="playlistId">The playlist id.</param>
	/// <param name="title">The preset name.</param>
	/// <param name="musicProviderType">Music provider type for</param>
	/// <param name="atmosphereSettings">The variant id (ignored if null). Only for speakers with news ui145.</param>
	/// <returns>true if the preset was successfully replaced, false otherwise.</returns>
	Task<bool> SetPlaylistPresetAsync(int presetNumber, string playlistId, string title, MusicProviderTypesEnum musicProviderType, AtmosphereSettings? atmosphereSettings = null);

	/// <summary>
	/// Replaces a factory preset.
	/// </summary>
	/// <param name="presetNumber">The product preset number.</param>
	/// <param name="id">The FLOWid.</param>
	/// <param name="title">The preset name.</param>
	/// <param name="atmosphereSettings">The variant id (ignored if null). Only for speakers with news ui145.</param>
	/// <returns>true if the preset was successfully replaced, false otherwise.</returns>
	Task<bool> SetFlowPresetAsync(int presetNumber, string id, string title, AtmosphereSettings? atmosphereSettings = null);

	/// <summary>
	/// Replaces a factory preset.
	/// </summary>
	/// <param name="presetNumber">The product preset number.</param>
	/// <param name="sourceId">The sound source id.</param>
	/// <param name="title">The preset name.</param>
	/// <param name="atmosphereSettings">The variant id (ignored if null). Only for speakers with news ui145.</param>
	/// <returns>true if the preset was successfully replaced, false otherwise.</returns>
	Task<bool> SetSourcePresetAsync(int presetNumber, string sourceId, string title, AtmosphereSettings? atmosphereSettings = null);

	/// <summary>
	/// Replaces a factory preset.
	/// </summary>
	/// <param name="presetNumber">The product preset number.</param>
	/// <param name="title">The preset name.</param>
	/// <param name="atmosphereSettings">The variant id (ignored if null). Only for speakers with news ui145.</param>
	/// <returns>true if the preset was successfully replaced, false otherwise.</returns>
	Task<bool> SetStandbyPresetAsync(int presetNumber, string title, AtmosphereSettings? atmosphereSettings = null);

	/// <summary>
	/// Replaces a factory preset.
	/// </summary>
	/// <param name="presetNumber">The product preset number.</param>
	/// <param name="title">The preset name.</param>
	/// <param name="atmosphereSettings">The variant id (ignored if null). Only for speakers with news ui145.</param>
	/// <returns>true if the preset was successfully replaced, false otherwise.</returns>
	Task<bool> SetNoContentPresetAsync(int presetNumber, string title, AtmosphereSettings? atmosphereSettings = null);

	/// <summary>
	/// Replaces a factory preset.
	/// </summary>
	/// <param name="presetNumber">The product preset number.</param>
	/// <param name="title">The preset name.</param>
	/// <param name="action">The preset action.</param>
	/// <param name="atmosphereSettings">Do nothing.</param>
	/// <returns>true if the preset was successfully replaced, false otherwise.</returns>
	Task<bool> SetActionPresetAsync(int presetNumber, string title, PresetAction action, AtmosphereSettings? atmosphereSettings = null);

	/// <summary>
	/// Replaces an user preset.
	/// </summary>
	/// <param name="presetNumber">The product preset number.</param>
	/// <param name="netradioId">The net radio id.</param>
	/// <param name="title">The preset name.</param>
	/// <param name="atmosphereSettings">The variant id (ignored if null). Only for speakers with news ui145.</param>
	/// <returns>true if the preset was successfully replaced, false otherwise.</returns>
	Task<bool> SetNetRadioPresetAsync(int presetNumber, string netradioId, string title, AtmosphereSettings? atmosphereSettings = null);

	#endregion
}
