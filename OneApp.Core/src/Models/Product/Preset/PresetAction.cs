using OneApp.Core.Models.Product.Action;

namespace OneApp.Core.Models.Product.Preset;

/// <summary>
/// An action a preset runs, such as activating a source.
/// </summary>
public class PresetAction
{
    public PresetAction(ActionType type)
    {
        Type = type;
    }

    public ActionType Type { get; }

    public string? PresetKey { get; set; }

    public PresetSource? Source { get; set; }
}
