/*
 * Holds fixed text for music broadcast intents: two action names, for metadata and play-state
 * changes, and short keys for their fields.
 */
namespace OneApp.Strings.Constants;

// Android App
public static class AndroidAppConstants
{
    // Android Intent
    public const string MetaChanged = "com.android.music.metachanged";
    public const string PlayStateChanged = "com.android.music.playstatechanged";
    public const string PlayState = "playstate";
    public const string Artist = "artist";
    public const string Album = "album";
    public const string Track = "track";
    public const string Length = "length";
}
