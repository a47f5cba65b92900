namespace OneApp.Core.Models.Product.Action;

/// <summary>
/// The sound profile an action applies: the directivity of the sound.
/// </summary>
public class ActionSoundProfile
{
    public string? Directivity { get; set; }
}
