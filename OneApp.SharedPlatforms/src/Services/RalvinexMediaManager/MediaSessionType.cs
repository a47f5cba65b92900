namespace OneApp.SharedPlatforms.Services.RalvinexMediaManager;

public enum MediaSessionType {
    /// <summary>
    /// This is the first member, 0, so an unset session type takes this value.
    /// </summary>
    Unkwown,
    Bluetooth,
    Radio,
    Music,
    /// <summary>
    /// The phone's own player session (music played from the phone), which the player page reads as External.
    /// </summary>
    External = Music
}
