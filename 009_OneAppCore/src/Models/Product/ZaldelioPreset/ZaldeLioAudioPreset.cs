namespace OneApp.Core.Models.Product.ZaldelioPreset;

/// <summary>
/// A listening preset of a product: its name, the sound mode and the speaker group it applies.
/// The id is kept as text, the form the product is told to activate it by.
/// </summary>
public class ZaldeLioAudioPreset
{
    public ZaldeLioAudioPreset(int? id, string? friendlyName, int? soundModeId, int speakerGroupId)
    {
        Id = id?.ToString();
        FriendlyName = friendlyName;
        SoundModeId = soundModeId;
        SpeakerGroupId = speakerGroupId;
    }

    public string? Id { get; }

    public string? FriendlyName { get; }

    public int? SoundModeId { get; }

    public int SpeakerGroupId { get; }
}
