/*
 * Enums for playback commands, playback status and transparency modes. The first two enums add
 * alias names that share values with earlier members.
 */
namespace OneApp.Core.Models.Audio;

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
  SelectPreset,
  AcceptIncomingCall,
  PlayOrPause,
  RejectIncomingCall,
  SetFullTransparencyMode,
  SetTransparencyCustom,
  SetTransparencyVoice,
  Stop,
  /// <summary>
  /// From here on the members are aliases, so Next, NextItem and NextTrack compare equal,
  /// TransparencyOn matches Transparency_Level_5 and TransparencyOff matches Transparency_Level_0.
  /// </summary>
  AncOff = Anc_Off,
  AncOn = Anc_On,
  AncSelectPreset = SelectPreset,
  Set = SelectPreset,
  EnableAnc = Anc_On,
  DisableAnc = Anc_Off,
  EnableProximitySensors = ProximitySensors_On,
  DisableProximitySensors = ProximitySensors_Off,
  Next = NextTrack,
  NextItem = NextTrack,
  Prev = PreviousTrack,
  PrevTrack = PreviousTrack,
  Previous = PreviousTrack,
  PreviousOrRepeat = PreviousTrack,
  TransparencyOff = Transparency_Level_0,
  DisableTransparencyMode = Transparency_Level_0,
  TransparencyOn = Transparency_Level_5,
  EnableTransparencyMode = Transparency_Level_5
}

public enum PlaybackStatus
{
  Playing,
  Pause,
  Stop,
  /// <summary>
  /// Paused, Play and Stopped are aliases of Pause, Playing and Stop.
  /// </summary>
  Paused = Pause,
  Play = Playing,
  Stopped = Stop
}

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
