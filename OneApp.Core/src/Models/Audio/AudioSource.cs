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
  AirPlay,
  DAB,
  ExternalAmplifier,
  Fm,
  LocalSpeaker,
  Mute,
  NXH,
  NetRadio,
  OnboardStorage,
  Optical,
  Spotify,
  SpotifyConnect,
  Aux = AUX,
  XBOX = Xbox,
  AUX = Aux_In,
  AuxilaryInput = Aux_In,
  Line = Aux_In,
  LineIn = Aux_In,
  BT = Bluetooth,
  BTE = BluetoothHFP,
  USBC = USB,
  None = Not_Source
}
