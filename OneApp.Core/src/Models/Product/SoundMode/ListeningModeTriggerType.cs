namespace OneApp.Core.Models.Product.SoundMode;

/// <summary>
/// What sets a listening mode off; Preset is a PowerLink preset number.
/// </summary>
public enum ListeningModeTriggerType
{
    Preset
}
