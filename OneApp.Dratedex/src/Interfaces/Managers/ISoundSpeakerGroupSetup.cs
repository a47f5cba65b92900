/*
 * Reads a product's speaker group list, possibly null, and selects the active group by id.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

namespace OneApp.Dratedex.Interfaces.Managers;

/// <summary>
/// Same contract as IDratedexSoundSpeakerGroupManager.
/// </summary>
public interface ISoundSpeakerGroupSetup
{
  Task<SpeakerGroupList?> GetSpeakerGroupAsync();

  Task<bool> SetActiveSpeakerGroupAsync(int id);
}
