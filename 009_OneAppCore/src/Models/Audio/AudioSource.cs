namespace OneApp.Core.Models.Audio;

public enum AudioSource
{
  /// <summary>
  /// Not_Source is the default value and means no source is active.
  /// </summary>
  Not_Source,

  Aux_In,

  USB,

  /// <summary>
  ///   This means that there is an active bluetooth pairint. That is, it belong to the JalnoRo1 world
  /// </summary>
  Bluetooth,

  /// <summary>
  ///   This means that there is an active bluetooth pairing, but it is handles by the hands free profile.
  /// </summary>
  BluetoothHFP,

  /// <summary>
  /// Xbox and Dongle are wired-style sources beside the Bluetooth ones.
  /// </summary>
  Xbox,

  Dongle,
  AUX,
  AirPlay,
  AuxilaryInput,
  BT,
  BTE,
  DAB,
  ExternalAmplifier,
  Fm,
  Line,
  LineIn,
  LocalSpeaker,
  Mute,
  NXH,
  NetRadio,
  None,
  OnboardStorage,
  Optical,
  Spotify,
  SpotifyConnect,
  USBC,
  Aux = AUX,
  XBOX = Xbox
}
