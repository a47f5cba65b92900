/*
 * Reads a product's speaker groups, possibly null, and activates one by integer id.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

namespace OneApp.Dratedex.Interfaces.Managers;

public interface IDratedexSoundSpeakerGroupManager
{
  Task<SpeakerGroupList?> GetSpeakerGroupAsync();

  Task<bool> SetActiveSpeakerGroupAsync(int id);
}
