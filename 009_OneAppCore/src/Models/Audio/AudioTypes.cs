namespace OneApp.Core.Models.Audio;

/// <summary>
/// Commands sent to the product, including ANC and transparency switches as well as playback.
/// </summary>
public enum PlaybackCommand
{
  Pause,
  Play,
  PreviousTrack,
  NextTrack,
  Anc_Off,
  Anc_On,
  Transparency_Level_0,
  Transparency_Level_1,
  Transparency_Level_2,
  Transparency_Level_3,
  Transparency_Level_4,
  Transparency_Level_5,
  ProximitySensors_Off,
  ProximitySensors_On,
  AdaptiveAncOff,
  AdaptiveAncOn,
  /// <summary>
  /// The preset to select is given separately from this command.
  /// </summary>
  SelectPreset,
  AcceptIncomingCall,
  AncSelectPreset,
  DisableAnc,
  DisableProximitySensors,
  DisableTransparencyMode,
  EnableAnc,
  EnableProximitySensors,
  EnableTransparencyMode,
  Next,
  NextItem,
  PlayOrPause,
  Prev,
  PrevTrack,
  Previous,
  PreviousOrRepeat,
  RejectIncomingCall,
  Set,
  SetFullTransparencyMode,
  SetTransparencyCustom,
  SetTransparencyVoice,
  Stop,
  TransparencyOff,
  TransparencyOn,
  AncOff = Anc_Off,
  AncOn = Anc_On
}

/// <summary>
/// Pause and Stop are separate states.
/// </summary>
public enum PlaybackStatus
{
  Playing,
  Pause,
  Stop,
  Paused,
  Play,
  Stopped
}

/// <summary>
/// The ambient sound modes.
/// </summary>
public enum TransparencyMode
{
  Off,
  Commute,
  Social,
  Ambient,
  Business,
  Custom,
  Full,
  High,
  InComplete,
  Low,
  Medium,
  Normal,
  Voice
}
