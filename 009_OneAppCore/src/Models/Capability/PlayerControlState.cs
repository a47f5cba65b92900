namespace OneApp.Core.Models.Capability;

/// <summary>
/// Which player control a product offers.
/// </summary>
public enum PlayerControlState
{
  Unknown,
  PlayPause,
  PlayStop,
  MuteUnmute
}
