using OneApp.Core.Models.Playback;

namespace OneApp.SharedPortableAudio.Interfaces;

/// <summary>
/// Whether the product's current audio source allows a software update, and that source.
/// </summary>
public record PortableAudioSourceRequirementResult(bool IsValidAudioSourceForUpdate, AppAudioSource AudioSource);
