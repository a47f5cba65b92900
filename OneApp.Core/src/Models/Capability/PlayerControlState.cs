namespace OneApp.Core.Models.Capability;

/// <summary>
/// Which player control a product offers.
/// </summary>
public enum PlayerControlState
{
  Unknown,
  PlayPause,
  PlayStop,
  MuteUnmute,
  // Play/pause is the control of a fully controllable source.
  Controllable = PlayPause
}
