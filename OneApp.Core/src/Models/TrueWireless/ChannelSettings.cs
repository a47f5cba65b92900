namespace OneApp.Core.Models.TrueWireless;

/// <summary>
/// Defines a role of headsetws in twswireless setup setup.
/// </summary>
public enum ChannelSettings
{
    /// <summary>
    /// Undefined is -1, so zero is Party and an unset field reads as Party.
    /// </summary>
    Undefined = -1,
    Party = 0,
    Master_As_Left = 1,
    Master_As_Right = 2,
    AUTO,
    Left,
    None,
    NotAssigned,
    Right,
    Shared,
    Stereo,
    Unknow

}
