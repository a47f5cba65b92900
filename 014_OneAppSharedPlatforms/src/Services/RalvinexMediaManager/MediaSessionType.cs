namespace OneApp.SharedPlatforms.Services.RalvinexMediaManager;

public enum MediaSessionType {
    /// <summary>
    /// This is the first member, 0, so an unset session type takes this value.
    /// </summary>
    Unkwown,
    Bluetooth,
    Radio,
    Music,
    External = Music
}
