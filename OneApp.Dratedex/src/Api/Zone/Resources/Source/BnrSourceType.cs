/*
 * Maps each product source type to the exact string used for it in JSON. The
 * JsonStringEnumMemberName attributes take effect where System.Text.Json's string enum converter
 * handles the type. Spaces, dots, slashes and case must match exactly, as in "LINE IN", "A.AUX" or
 * "S/P-DIF".
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public enum BnrSourceType
{
  /// <summary>
  /// Unknown is value zero, so default(BnrSourceType) and unset fields read as Unknown; with no
  /// attribute its wire name is its own member name.
  /// </summary>
  Unknown,

  [JsonStringEnumMemberName("TV")]
  Tv,

  [JsonStringEnumMemberName("SAT")]
  Sat,

  [JsonStringEnumMemberName("RADIO")]
  Radio,

  [JsonStringEnumMemberName("DVB_RADIO")]
  DvbRadio,

  [JsonStringEnumMemberName("TUNEIN")]
  TuneIn,

  /// <summary>
  /// AV IN
  /// </summary>
  [JsonStringEnumMemberName("AV IN")]
  AvIn,

  /// <summary>
  /// LINE IN
  /// </summary>
  [JsonStringEnumMemberName("LINE IN")]
  LineIn,

  [JsonStringEnumMemberName("A.AUX")]
  AAux,

  [JsonStringEnumMemberName("BLUETOOTH")]
  Bluetooth,

  [JsonStringEnumMemberName("HOMEMEDIA")]
  HomeMedia,

  [JsonStringEnumMemberName("RECORDINGS")]
  Recordings,

  [JsonStringEnumMemberName("WEBMEDIA")]
  WebMedia,

  [JsonStringEnumMemberName("YOUTUBE")]
  Youtube,

  [JsonStringEnumMemberName("A.MEM")]
  AMem,

  [JsonStringEnumMemberName("CD")]
  Cd,

  [JsonStringEnumMemberName("NET RADIO")]
  NetRadio,

  [JsonStringEnumMemberName("MUSIC")]
  Music,

  [JsonStringEnumMemberName("SPOTIFY")]
  Spotify,

  [JsonStringEnumMemberName("DEEZER")]
  Deezer,

  [JsonStringEnumMemberName("TIDAL")]
  Tidal,

  [JsonStringEnumMemberName("DEEZER_DLNA")]
  DeezerDlna,

  [JsonStringEnumMemberName("QPLAY")]
  QPlay,

  [JsonStringEnumMemberName("AIRPLAY")]
  AirPlay,

  [JsonStringEnumMemberName("GC4A")]
  Gc4A,

  [JsonStringEnumMemberName("IOS_DOCK")]
  IosDock,

  [JsonStringEnumMemberName("DLNA")]
  Dlna,

  [JsonStringEnumMemberName("DLNA_DMR")]
  DlnaDmr,

  [JsonStringEnumMemberName("HDMI")]
  Hdmi,

  [JsonStringEnumMemberName("MATRIX")]
  Matrix,

  [JsonStringEnumMemberName("PATTERNPLAY")]
  PatternPlay,

  [JsonStringEnumMemberName("MOOD WHEEL")]
  MoodWheel,

  [JsonStringEnumMemberName("XLR")]
  Xlr,

  /// <summary>
  /// "SP/DIF" and "S/P-DIF" are different strings bound to different members, SpdifBl50 and Spdif,
  /// so each string round-trips to its own member and the two must not be merged.
  /// </summary>
  [JsonStringEnumMemberName("SP/DIF")]
  SpdifBl50,

  [JsonStringEnumMemberName("S/P-DIF")]
  Spdif,

  [JsonStringEnumMemberName("TOSLINK")]
  TosLink,

  [JsonStringEnumMemberName("USB")]
  Usb,

  [JsonStringEnumMemberName("PL")]
  Pl,

  [JsonStringEnumMemberName("WPL")]
  Wpl,

  [JsonStringEnumMemberName("DTV")]
  Dtv,

  [JsonStringEnumMemberName("DTV2")]
  Dtv2,

  [JsonStringEnumMemberName("DVD")]
  Dvd,

  [JsonStringEnumMemberName("DVD2")]
  Dvd2,

  [JsonStringEnumMemberName("V.AUX")]
  VAux,

  [JsonStringEnumMemberName("V.AUX2")]
  VAux2,

  [JsonStringEnumMemberName("CAMERA")]
  Camera,

  [JsonStringEnumMemberName("PC")]
  Pc,

  /// <summary>
  /// Undefined is a real wire value, "UNDEFINED", and differs from Unknown, which has no custom
  /// name.
  /// </summary>
  [JsonStringEnumMemberName("UNDEFINED")]
  Undefined,

  [JsonStringEnumMemberName("RALVINEX RADIO")]
  RalvinexRadio,

  [JsonStringEnumMemberName("WEB_BROWSER")]
  WebBrowser,

  [JsonStringEnumMemberName("MUSIC_PLAYER")]
  MusicPlayer,

  [JsonStringEnumMemberName("NETFLIX")]
  Netflix,

  [JsonStringEnumMemberName("VIAPLAY")]
  Viaplay,

  [JsonStringEnumMemberName("GALLERY")]
  Gallery,

  [JsonStringEnumMemberName("AMAZON_PRIME_VIDEO")]
  AmazonPrimeVideo,

  /// <summary>
  /// Members take implicit sequential values, so inserting one mid-list shifts the number of every
  /// later member; this matters wherever the number rather than the string is stored.
  /// </summary>
  [JsonStringEnumMemberName("TV_2_PLAY")]
  Tv2Play
}
