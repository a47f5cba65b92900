/*
 * Noise cancelling and transparency settings; every member after TransparencyMedium is an alias of
 * an earlier one.
 */
namespace OneApp.Core.Models.Audio;

/// <summary>
///   Anc or transparency levels config.
/// </summary>
public enum AncOrTransparencyLevels
{
  Anc_Off,
  Anc_On,
  Transparency_Level_0,
  Transparency_Level_1,
  Transparency_Level_2,
  Transparency_Level_3,
  Transparency_Level_4,
  Transparency_Level_5,
  AncHearingProtection,
  AncLow,
  AncMedium,
  AncMusic,
  AncOpenWorking,
  AncTransport,
  AncTransportWorking,
  High,
  Low,
  Medium,
  Off,
  Transparency,
  TransparencyHigh,
  TransparencyLow,
  TransparencyMedium,
  /// <summary>
  /// Aliases reuse earlier values: AncOn and Anc both equal Anc_On, and AudioPlusOff equals
  /// Transparency_Level_0, so these compare equal.
  /// </summary>
  AncOff = Anc_Off,
  AncOn = Anc_On,
  Anc = Anc_On,
  AudioPlusOff = Transparency_Level_0,
  Level1 = Transparency_Level_1,
  Level2 = Transparency_Level_2,
  Level3 = Transparency_Level_3,
  Level4 = Transparency_Level_4,
  TransparencyMax = Transparency_Level_5
}
