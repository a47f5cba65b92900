using OneApp.Core.Models.Playback;

namespace OneApp.Application.SoftwareUpdate.UpdateChecking;

/// <summary>
/// Whether the product's audio source allows an update, and which source it was.
/// </summary>
public record PortableAudioSourceRequirementResult(bool IsValidAudioSourceForUpdate, AppAudioSource AudioSource);
