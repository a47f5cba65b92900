namespace OneApp.Core.Models.Common.Menus;

/// <summary>
/// Menu icons; each value must have a matching image resource in the UI layer.
/// </summary>
public enum MenuIcons
{
  None,

  /// <summary>
  ///   Vertical three dots to the right.
  /// </summary>
  More,

  MoreEncircled,
  Heart,
  HeartFilled,
  PlayPlus,
  Add,
  AddToQueue,
  PlayNext,
  Play,
  TvTuner,
  SelectProduct,
  Rename,
  Reset,
  Remove,
  Radio,
  Spotify,
  Standby,
  Help,
  GoToArtist,
  Done,
  Edit,
  Close,
  ProfileNotification,
  Profile,
  Plus,
  PlusWhite,
  ProfileWhite,
  ProfileNotificationWhite,
  Selected,
  ChevronRight,
  /// <summary>
  /// The dot count is meant to match the preset number.
  /// </summary>
  MozartPresetsOneDot,
  MozartPresetsTwoDots,
  MozartPresetsThreeDots,
  MozartPresetsFourDots,
  Notification,
  NewNotification,
  SoundModeBandOnTheWall,
  SoundModeStereo,
  SoundModeSocial,
  Flag,
  TrashCan,
  ANCNoiseCancellation,
  ANCTransparency,
  ANCOwnVoice,
  Settings,
  ExternalLink,
  Equalizer,
  PlayControlsNext,
  PlayControlsPrev,
  PlayControlsPlay,
  MuteMic,
  Flow,
  Tone
}
