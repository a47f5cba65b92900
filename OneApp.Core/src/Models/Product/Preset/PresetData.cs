namespace OneApp.Core.Models.Product.Preset;

/// <summary>
/// A preset as a product holds it: its names, the source and content it plays, its atmosphere
/// and its actions.
/// </summary>
public class PresetData
{
    public PresetData(string id, string title, string name, PresetSource source, string contentId, string playlistUri, AtmosphereSettings? atmosphereSettings, List<PresetAction> presetActions)
    {
        Id = id;
        Title = title;
        Name = name;
        Source = source;
        ContentId = contentId;
        PlaylistUri = playlistUri;
        AtmosphereSettings = atmosphereSettings;
        PresetActions = presetActions;
    }

    public string Id { get; }

    public string Title { get; }

    public string Name { get; }

    public PresetSource Source { get; }

    public string ContentId { get; }

    public string PlaylistUri { get; }

    public AtmosphereSettings? AtmosphereSettings { get; }

    public List<PresetAction> PresetActions { get; }

    /// <summary>
    /// The label of the preset's content, shown when the preset has no title of its own.
    /// </summary>
    public string DefaultTitle { get; set; } = string.Empty;
}
