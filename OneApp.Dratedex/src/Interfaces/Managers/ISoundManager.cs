/*
 * Hands out per-product setup interfaces; every return type is nullable, so callers must handle
 * null before use.
 */
using OneApp.Core.Interfaces;
using OneApp.Dratedex.Managers.Sound.SoundSetup;

namespace OneApp.Dratedex.Interfaces.Managers;

public interface ISoundManager
{
  ISoundWallSetup? GetSoundWallSetup(IProduct product);
  IDigitalPowerlinkSetup? GetDigitalPowerlinkSetup(IProduct product);
  ISoundModeSetup? GetSoundModeSetup(IProduct product);
  ISoundDspFilterSetup? GetSoundDspFilterSetup(IProduct product);
  ISoundSpeakerEnableSetup? GetSoundSpeakerEnableSetup(IProduct product);
  /// <summary>
  /// Returns IDratedexSoundSpeakerGroupManager, not ISoundSpeakerGroupSetup, though both declare
  /// the same two methods.
  /// </summary>
  IDratedexSoundSpeakerGroupManager? GetSoundSpeakerGroupSetup(IProduct product);
  ISoundExploreSetup? GetSoundExploreSetup(IProduct product);
}
