/*
 * Translates between the app's preset model and the speaker's preset API. Reads fetch raw presets
 * or content items and convert them into app dictionaries, with presets that cannot be mapped
 * dropped along the way. Writes first build one MozartPresetProperties from the title and optional
 * atmosphere settings, then send it through the request that matches the preset kind: source,
 * playlist, flow, action, scene or net radio. Net radio presets pick a legacy or current endpoint
 * from the software version of the ProductInfo given at construction. Callers get a bool success
 * flag; only the source and net radio setters also log the response error.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Preset;
using OneApp.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Models.Product;
using OneApp.Mozart.Helpers;
using OneApp.Mozart.Api;

namespace OneApp.Mozart.Managers;

/// <summary>
/// Maps app presets, content items and atmosphere settings to and from the speaker's preset API.
/// </summary>
internal class MozartPresetManager(MozartPresetsApi mozartPresetsApi, ProductInfo productInfo) : IProductPresetManager
{
    private readonly MozartPresetsApi _presetsApi = mozartPresetsApi;
    private readonly ProductInfo _productInfo = productInfo;
    /// <summary>
    /// The manager reports presets as supported unconditionally, with no version or capability
    /// check.
    /// </summary>
    public bool IsSupported => true;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MozartPresetManager");

    public async Task<Dictionary<PresetKey, PresetData>> GetPresetsAsync()
    {
        var result = await _presetsApi.GetPresetsAsync();
        // A failed request yields an empty dictionary, so callers cannot tell a failure from a
        // speaker with no presets.
        return result.IsSuccessful ? ConvertPresets(result.Result) : [];
    }

    public async Task<Dictionary<string, ContentItemData>> GetContentsAsync()
    {
        var result = await _presetsApi.GetContentsAsync();
        // As with presets, failure and empty content both return an empty dictionary.
        return result.IsSuccessful ? ConvertContents(result.Result) : [];
    }

    /// <summary>
    /// A failed trigger is not logged; the caller sees only the success flag.
    /// </summary>
    public async Task<bool> TriggerPresetAsync(int presetNumber)
    {
        var result = await _presetsApi.TriggerPresetAsync(presetNumber);
        return result.IsSuccessful;
    }

    /// <summary>
    /// Unlike the other setters here, a failure is logged with the response error before false is
    /// returned.
    /// </summary>
    public async Task<bool> SetSourcePresetAsync(int presetNumber, string sourceId, string title, AtmosphereSettings atmosphereSettings = null)
    {
        var properties = CreateMozartProperties(title, atmosphereSettings);
        var result = await _presetsApi.SetSourcePresetAsync(presetNumber, sourceId, properties);
        if (result is { IsSuccessful: false })
        {
            _logger.Warn($"Failed updating source preset: {result.ResponseError?.Message}");
            return false;
        }
        return true;
    }

    public async Task<bool> SetPlaylistPresetAsync(int presetNumber, string playlistId, string title, MusicProviderTypesEnum musicProviderType, AtmosphereSettings atmosphereSettings = null)
    {
        var properties = CreateMozartProperties(title, atmosphereSettings);
        // Only Spotify is flagged; every other provider goes through the same playlist request.
        var isSpotify = musicProviderType == MusicProviderTypesEnum.Spotify;

        var result = await _presetsApi.SetPlaylistPresetAsync(presetNumber, playlistId, properties, isSpotify);
        // As with the flow, action, standby and no-content setters, a failure here is not logged
        // and only the success flag is returned.
        return result.IsSuccessful;
    }

    public async Task<bool> SetFlowPresetAsync(int presetNumber, string id, string title, AtmosphereSettings atmosphereSettings = null)
    {
        var properties = CreateMozartProperties(title, atmosphereSettings);
        // A flow preset is stored as a DeezerFlow action carrying the given id as the Deezer user
        // id.
        var action = new MozartAction() { Type = MozartActionType.DeezerFlow, DeezerUserId = id };
        var result = await _presetsApi.SetActionPresetAsync(presetNumber, action, properties);
        return result.IsSuccessful;
    }

    public async Task<bool> SetActionPresetAsync(int presetNumber, string title, PresetAction action, AtmosphereSettings atmosphereSettings = null)
    {
        var properties = CreateMozartProperties(title, atmosphereSettings);
        // GetMozartAction throws for an action type it does not map, so that exception surfaces
        // from this method's task before any request is sent.
        var result = await _presetsApi.SetActionPresetAsync(presetNumber, GetMozartAction(action), properties);
        return result.IsSuccessful;
    }

    public async Task<bool> SetStandbyPresetAsync(int presetNumber, string title, AtmosphereSettings atmosphereSettings = null)
    {
        var properties = CreateMozartProperties(title, atmosphereSettings);
        // A standby scene sends no source or action id, so the preset carries only its label and
        // atmosphere settings.
        var result = await _presetsApi.SetStandbySceneAsync(presetNumber, properties);
        return result.IsSuccessful;
    }

    public async Task<bool> SetNoContentPresetAsync(int presetNumber, string title, AtmosphereSettings atmosphereSettings = null)
    {
        var properties = CreateMozartProperties(title, atmosphereSettings);
        // Like the standby scene, a no-content scene sends only the label and atmosphere settings.
        var result = await _presetsApi.SetNoContentSceneAsync(presetNumber, properties);
        return result.IsSuccessful;
    }

    public async Task<bool> SetNetRadioPresetAsync(int presetNumber, string netradioId, string title, AtmosphereSettings atmosphereSettings = null)
    {
        // The software version is compared as a System.Version, so 1.9 and 1.10 both count as
        // older than 2.0.
        if (_productInfo.ProductSoftwareVersion() < new System.Version(2, 0))
        {
            return await SetNetRadioPresetAsync(presetNumber, netradioId);
        }
        var fullNetradioId = netradioId.StartsWith("netRadio://") ? netradioId : $"netRadio://{netradioId}";
        var properties = CreateMozartProperties(title, atmosphereSettings);
        var result = await _presetsApi.SetNetradioPresetAsync(presetNumber, fullNetradioId, properties);
        // Success returns true here; the later lines only run on failure and always return false.
        if (result is not { IsSuccessful: false })
        {
            return result.IsSuccessful;
        }
        _logger.Warn($"Failed updating netradio preset: {result.ResponseError?.Message}");
        return result.IsSuccessful;
    }

    /// <summary>
    /// Legacy path, reached from the public overload only when the software version is below 2.0;
    /// it sends just a string key and the raw id.
    /// </summary>
    private async Task<bool> SetNetRadioPresetAsync(int presetNumber, string netradioId)
    {
        // The legacy endpoint addresses presets by a string key, so preset 3 becomes "Preset3".
        var key = $"Preset{presetNumber}";
        var result = await _presetsApi.SetNetradioPresetOldAsync(key, netradioId);
        if (result is { IsSuccessful: false })
        {
            _logger.Warn($"Failed updating netradio preset old: {result.ResponseError?.Message}");
        }
        return result.IsSuccessful;
    }

    /// <summary>
    /// Each content item keeps its key and is reduced to its label and content URI; no entry is
    /// dropped. The keys come from a dictionary, so ToDictionary meets no duplicates, and the
    /// anonymous-type step passes the pairs through unchanged.
    /// </summary>
    private Dictionary<string, ContentItemData> ConvertContents(IDictionary<string, MozartContentItem> result)
    {
        return result
            .Select(x => new KeyValuePair<string, ContentItemData>(x.Key, new ContentItemData(x.Value.Label, x.Value.ContentUri)))
            .Select(x => new { x.Key, x.Value })
            .ToDictionary(x => x.Key, x => x.Value);
    }

    /// <summary>
    /// Several speaker keys are turned into PresetKey values here. If two of them convert to the
    /// same PresetKey, ToDictionary throws an ArgumentException instead of keeping one of them.
    /// </summary>
    private Dictionary<PresetKey, PresetData> ConvertPresets(IDictionary<string, MozartPreset> result)
    {
        return result
            .Select(x =>
            {
                // Entries whose key cannot be mapped to a PresetKey, or whose preset fails to
                // parse, are dropped silently instead of failing the whole result.
                var parser = new PresetParser();
                // A new parser is created for each entry, so no parser state is carried from one
                // preset to the next.
                var presetKey = parser.ConvertToPresetKey(x.Key);
                if (presetKey != null)
                {
                    var presetData = parser.ParseMozartPresetToPresetData(x.Value);
                    if (presetData != null)
                    {
                        return new KeyValuePair<PresetKey, PresetData>(presetKey.Value, presetData);
                    }
                }
                // A nullable pair marks a skipped entry so the Where and Cast below can filter it
                // out.
                return (KeyValuePair<PresetKey, PresetData>?)null;
            })
            .Where(x => x.HasValue)
            .Cast<KeyValuePair<PresetKey, PresetData>>()
            .Select(x => new { x.Key, x.Value })
            .ToDictionary(x => x.Key, x => x.Value);
    }

    private MozartPresetProperties CreateMozartProperties(string title, AtmosphereSettings atmosphereSettings)
    {
        // The lists are always created, so the Add helpers below never meet a null list even when
        // no atmosphere settings are given.
        var properties = new MozartPresetProperties { ActionList = new MozartActionList(), SceneList = new MozartSceneList(), Label = title };
        // Listening positions go into the scene list, while listening mode and volume are added as
        // actions; listening mode is added before volume.
        AddListeningPositionIfAny(properties, atmosphereSettings);
        AddListeningModeIfAny(properties, atmosphereSettings);
        AddVolumeIfAny(properties, atmosphereSettings);
        return properties;
    }

    /// <summary>
    /// Position ids are appended to the scene list in the given order; repeated ids are added
    /// again, not merged.
    /// </summary>
    private void AddListeningPositionIfAny(MozartPresetProperties properties, AtmosphereSettings atmosphereSettings)
    {
        // A null settings object or null list adds nothing; an empty list also adds nothing.
        if (atmosphereSettings?.ListeningPositionIds is not { } listeningModeIds)
            return;

        foreach (var listeningPositionId in listeningModeIds)
        {
            properties.SceneList.Add(listeningPositionId);
        }
    }

    private void AddListeningModeIfAny(MozartPresetProperties properties, AtmosphereSettings atmosphereSettings)
    {
        // Only a non-null ListeningModeId adds an action. A null settings object or a null id
        // leaves the action list unchanged.
        if (atmosphereSettings?.ListeningModeId is not { } listeningModeId)
            return;

        var listeningModeAction = new MozartAction
        {
            Type = MozartActionType.ListeningMode,
            ListeningModeId = listeningModeId
        };
        properties.ActionList.Add(listeningModeAction);
    }

    private void AddVolumeIfAny(MozartPresetProperties properties, AtmosphereSettings atmosphereSettings)
    {
        // Only null is skipped, so a volume of 0 still adds a Volume action to the list.
        if (atmosphereSettings?.Volume is not { } volume)
            return;

        var volumeAction = new MozartAction
        {
            Type = MozartActionType.Volume,
            VolumeLevel = volume
        };
        properties.ActionList.Add(volumeAction);
    }

    /// <summary>
    /// A null PresetKey is sent as an empty string. A null Source falls to GetMozartSource's
    /// default arm and is sent as "unknown".
    /// </summary>
    private MozartAction GetMozartAction(PresetAction presetAction)
    {
        return new MozartAction()
        {
            Type = GetMozartActionType(presetAction.Type),
            Source = new MozartSourceTypeEnum { Value = GetMozartSource(presetAction.Source) },
            PresetKey = presetAction.PresetKey ?? string.Empty
        };
    }

    /// <summary>
    /// Each listed app action type maps to the speaker type of the same name. Any other value
    /// throws System.Exception, so adding an app action type also needs an arm here.
    /// </summary>
    private MozartActionType GetMozartActionType(Core.Models.Product.Action.ActionType actionType)
    {
        return actionType switch
        {
            Core.Models.Product.Action.ActionType.ActivateSource => MozartActionType.ActivateSource,
            Core.Models.Product.Action.ActionType.AllStandby => MozartActionType.AllStandby,
            Core.Models.Product.Action.ActionType.ButtonShortPress => MozartActionType.ButtonShortPress,
            Core.Models.Product.Action.ActionType.DeezerFlow => MozartActionType.DeezerFlow,
            Core.Models.Product.Action.ActionType.Fallback => MozartActionType.Fallback,
            Core.Models.Product.Action.ActionType.ListeningMode => MozartActionType.ListeningMode,
            Core.Models.Product.Action.ActionType.PlayQueue => MozartActionType.PlayQueue,
            Core.Models.Product.Action.ActionType.Radio => MozartActionType.Radio,
            Core.Models.Product.Action.ActionType.SourcePreset => MozartActionType.SourcePreset,
            Core.Models.Product.Action.ActionType.SpeakerGroup => MozartActionType.SpeakerGroup,
            Core.Models.Product.Action.ActionType.Stand => MozartActionType.Stand,
            Core.Models.Product.Action.ActionType.Standby => MozartActionType.Standby,
            _ => throw new System.Exception("PresetActionType doesn't exist"),
        };
    }

    /// <summary>
    /// Maps each source to the speaker's camelCase string, so PresetSource.LineIn gives "lineIn". A
    /// null or unlisted value gives "unknown", the same string as PresetSource.Unknown.
    /// </summary>
    private string GetMozartSource(PresetSource? source)
    {
        return source switch
        {
            PresetSource.AirPlay => "airPlay",
            PresetSource.Bluetooth => "bluetooth",
            PresetSource.ChromeCast => "chromeCast",
            PresetSource.Deezer => "deezer",
            PresetSource.Dlna => "dlna",
            PresetSource.Generator => "generator",
            PresetSource.LineIn => "lineIn",
            PresetSource.NetRadio => "netRadio",
            PresetSource.Spdif => "spdif",
            PresetSource.Spotify => "spotify",
            PresetSource.Tv => "tv",
            PresetSource.Unknown => "unknown",
            PresetSource.UriStreamer => "uriStreamer",
            PresetSource.Wpl => "wpl",
            PresetSource.Local => "local",
            _ => "unknown",
        };
    }
}
