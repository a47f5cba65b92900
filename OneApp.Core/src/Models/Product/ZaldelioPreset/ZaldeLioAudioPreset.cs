namespace OneApp.Core.Models.Product.ZaldelioPreset;

/// <summary>
/// A listening preset of a product: its name, the sound mode and the speaker group it applies.
/// The id is the text the product names it by and is told to activate it by.
/// </summary>
public class ZaldeLioAudioPreset
{
    public ZaldeLioAudioPreset(string? id, string? friendlyName, int? soundModeId, int speakerGroupId)
    {
        Id = id;
        FriendlyName = friendlyName;
        SoundModeId = soundModeId;
        SpeakerGroupId = speakerGroupId;
    }

    public string? Id { get; }

    public string? FriendlyName { get; }

    public int? SoundModeId { get; }

    public int SpeakerGroupId { get; }
}
