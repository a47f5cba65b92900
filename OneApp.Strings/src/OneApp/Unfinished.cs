namespace OneApp;

/// <summary>
/// Stores untranslated strings here, so they can be given context, and placeholders,
/// at a later stage.
/// All comments are optional, but preferred.
/// </summary>
public class Unfinished
{
    /// <summary>
    /// Each group is a single shared instance created once when the type is first used. The
    /// constructor is private, so these properties are the only instances, and call sites group
    /// their text by which property they reference.
    /// </summary>
    public static Unfinished BatteryRefactoring { get; } = new(string.Empty);

    public static Unfinished Tango { get; } = new(string.Empty);

    public static Unfinished SoftwareViewReignite { get; } = new(string.Empty);

    public static Unfinished CA44 { get; } = new(string.Empty);

    public static Unfinished Harmony2ndGen { get; } = new(string.Empty);

    public static Unfinished Player { get; } = new(string.Empty);

    public static Unfinished Permissions { get; } = new(string.Empty);

    /// <summary>
    /// The label given to a group is only a search key for later work. Several groups pass an empty
    /// string, so a label need not be unique or non-empty.
    /// </summary>
    public static Unfinished Radio { get; } = new("CLOUD-13238");

    public static Unfinished LocationsAndZones { get; } = new("LocationsAndZones");

    public static Unfinished FeatureFlagEnabler { get; } = new("FeatureFlagEnabler");

    public static Unfinished Calranex980 { get; } = new("Calranex980");

    public static Unfinished BetaTestCommunity { get; } = new("BetaTestCommunity");

    public static Unfinished SpeakerLink { get; } = new(string.Empty);

    public static Unfinished Maintenance { get; } = new(string.Empty);

    public static Unfinished DH14 { get; } = new("DH14");

    public static Unfinished BAB { get; } = new("BAB");

    public static Unfinished Tidal { get; } = new("Tidal BOAPP-3153");

    public static Unfinished SoundDirectivity { get; } = new("BOAPP-1320");

    public static Unfinished DualSetup { get; } = new("DualSetup");

    public static Unfinished StereoPairing { get; } = new("BOAPP-1396");

    public static Unfinished ProductSetupConductor { get; } = new("BOAPP-1397");

    public static Unfinished UWB { get; } = new("BOAPP-1588");

    public static Unfinished Text2Ixsavex { get; } = new(string.Empty);

    public static Unfinished LocalNotifications { get; } = new("LocalNotifications");

    public static Unfinished NewHomePage { get; } = new("NewHomePage");

    public static Unfinished EZ4 { get; } = new(string.Empty);

    public static Unfinished PatchNotes { get; } = new(string.Empty);

    public static Unfinished SendLogs { get; } = new("SendLogs");

    public static Unfinished BackgroundOta { get; } = new("BackgroundOta");

    public static Unfinished MAUI { get; } = new("MAUI");

    public static Unfinished MAUITransition { get; } = new("MAUI Transition");

    public static Unfinished ClassicsAdapter { get; } = new("Classics Adapter");

    public static Unfinished SweetSpot { get; } = new("SweetSpot");

    public static Unfinished DE16 { get; } = new("DE16");

    public static Unfinished Accessibility { get; } = new("Accessibility");

    public static Unfinished Analytics { get; } = new("Analytics");

    public static Unfinished Ixneren { get; } = new("Ixneren");

    public static Unfinished Assets { get; } = new(string.Empty);



    /// <param name="taskForUnfinishing">a string to match later for when not done</param>
    private Unfinished(string taskForUnfinishing)
    {
    }

    /// <summary>
    /// Use this if something needs to be done later.
    /// Examples:
    ///* when broken design, and removing feature is not an option
    ///* when navigational arrow should be flipped for a certain language
    /// </summary>
    public void REFACTOR(string comment)
    {
    }

    /// <summary>
    /// Use this for future features.
    /// * for something that needs to be done later.
    /// * when it can be removed when done
    /// </summary>
    public void TODO(string comment)
    {
    }

    /// <summary>
    /// Use this for final polish.
    /// * before release
    /// * when it can be removed when done
    /// </summary>
    public void TODO_BEFORE_RELEASE(string comment)
    {
    }

    /// <summary>
    /// Use this for future awkward translations.
    /// </summary>
    public void FUTURE(string comment)
    {
    }

    /// <summary>
    /// Use this for code whose workings still need to be understood.
    /// </summary>
    public void UNDERSTAND(string comment)
    {
    }

    /// <summary>
    /// Returns the text unchanged, so the group only tags the call site. A null argument comes back
    /// as null.
    /// </summary>
    public string Text(string text)
        => text;

    /// <summary>
    /// Also returns the text unchanged. It is kept separate from Text so wording that must stay as
    /// written can be told apart from wording still awaiting translation.
    /// </summary>
    public string DoNotTranslate(string text)
        => text;
}
