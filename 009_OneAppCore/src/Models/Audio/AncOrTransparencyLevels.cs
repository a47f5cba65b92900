namespace OneApp.Core.Models.Audio;

/// <summary>
///   Anc or transparency levels config.
/// </summary>
public enum AncOrTransparencyLevels
{
  /// <summary>
  /// The values mirror PlaybackCommand, so keep the two in the same order when adding levels.
  /// </summary>
  Anc_Off,
  Anc_On,
  Transparency_Level_0,
  Transparency_Level_1,
  Transparency_Level_2,
  Transparency_Level_3,
  Transparency_Level_4,
  Transparency_Level_5,
  Anc,
  AncHearingProtection,
  AncLow,
  AncMedium,
  AncMusic,
  AncOpenWorking,
  AncTransport,
  AncTransportWorking,
  AudioPlusOff,
  High,
  Level1,
  Level2,
  Level3,
  Level4,
  Low,
  Medium,
  Off,
  Transparency,
  TransparencyHigh,
  TransparencyLow,
  TransparencyMax,
  TransparencyMedium,
  AncOff = Anc_Off,
  AncOn = Anc_On
}
