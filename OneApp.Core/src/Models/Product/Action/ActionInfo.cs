using OneApp.Core.Models.Product.Playback.Queue;
using OneApp.Core.Models.Product.Preset;

namespace OneApp.Core.Models.Product.Action;

/// <summary>
/// One action a product runs from a button, a preset or a source: its type and the values that
/// type reads.
/// </summary>
public class ActionInfo
{
    public ActionType Type { get; set; }

    public string? ButtonName { get; set; }

    public string? ContentId { get; set; }

    public string? DeezerUserId { get; set; }

    public double GainDb { get; set; }

    public int StopDuration { get; set; }

    public int? ListeningModeId { get; set; }

    public string? PresetKey { get; set; }

    public PlaybackQueueItem? QueueItem { get; set; }

    public PlaybackQueueSettings? QueueSettings { get; set; }

    public string? RadioStationId { get; set; }

    public Dictionary<string, ActionSoundProfile>? SoundProfile { get; set; }

    public PresetSource? Source { get; set; }

    public Guid SpeakerGroupId { get; set; }

    public float? StandPosition { get; set; }

    public string? ToneName { get; set; }

    public int? VolumeLevel { get; set; }
}
