/*
 * Content sources; Cloud and DEEZER both equal Deezer, Local equals LocalMusic, and the long
 * profile name equals Dlna.
 */
namespace OneApp.Core.Models.Content;

/// <summary>
///   Origin of played content
/// </summary>
public enum ContentSource
{
  Unknown,
  Dlna,
  Deezer,
  Tidal,
  TuneIn,
  LocalMusic,
  Radio,
  Bluetooth,
  None,
  NetRadio,
  SpotifyConnect,
  Cloud = Deezer,
  DEEZER = Deezer,
  Local = LocalMusic,
  AVContinuousAudioDeviceSimpleControlProfile = Dlna
}
