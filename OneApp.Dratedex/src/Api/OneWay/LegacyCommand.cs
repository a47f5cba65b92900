/*
 * Defines a closed set of named input commands, each holding the command text that OneWayApi sends
 * as the body of a POST request. The constructor is private, so the static fields are the only
 * instances and callers pass them around by reference.
 */
namespace OneApp.Dratedex.Api.OneWay;

public class LegacyCommand
{
    /// <summary>
    /// The string passed in becomes Command; the field name plays no part in it.
    /// </summary>
    public static readonly LegacyCommand Record = new("RECORD");
    public static readonly LegacyCommand VolumeUp = new("VOLUME_UP");
    public static readonly LegacyCommand VolumeDown = new("VOLUME_DOWN");
    public static readonly LegacyCommand Mute = new("MUTE");
    public static readonly LegacyCommand Digit0 = new("DIGIT_0");
    public static readonly LegacyCommand Digit1 = new("DIGIT_1");
    public static readonly LegacyCommand Digit2 = new("DIGIT_2");
    public static readonly LegacyCommand Digit3 = new("DIGIT_3");
    public static readonly LegacyCommand Digit4 = new("DIGIT_4");
    public static readonly LegacyCommand Digit5 = new("DIGIT_5");
    public static readonly LegacyCommand Digit6 = new("DIGIT_6");
    public static readonly LegacyCommand Digit7 = new("DIGIT_7");
    public static readonly LegacyCommand Digit8 = new("DIGIT_8");
    public static readonly LegacyCommand Digit9 = new("DIGIT_9");
    public static readonly LegacyCommand ChannelSwap = new("CHANNEL_SWAP");
    public static readonly LegacyCommand CursorUp = new("CURSOR_UP");
    public static readonly LegacyCommand CursorDown = new("CURSOR_DOWN");
    public static readonly LegacyCommand CursorLeft = new("CURSOR_LEFT");
    public static readonly LegacyCommand CursorRight = new("CURSOR_RIGHT");
    public static readonly LegacyCommand StepUp = new("STEP_UP");
    public static readonly LegacyCommand StepDown = new("STEP_DOWN");
    public static readonly LegacyCommand Rewind = new("REWIND");
    public static readonly LegacyCommand Wind = new("WIND");
    public static readonly LegacyCommand Select = new("SELECT");
    public static readonly LegacyCommand Yellow = new("YELLOW");
    public static readonly LegacyCommand Green = new("GREEN");
    public static readonly LegacyCommand Blue = new("BLUE");
    public static readonly LegacyCommand Red = new("RED");
    public static readonly LegacyCommand Stand = new("STAND");
    public static readonly LegacyCommand Speaker = new("SPEAKER");
    public static readonly LegacyCommand SoundMode = new("SOUND_MODE");
    public static readonly LegacyCommand Text = new("TEXT");
    public static readonly LegacyCommand Menu = new("MENU");
    public static readonly LegacyCommand Back = new("BACK");
    public static readonly LegacyCommand Edit = new("EXIT");
    public static readonly LegacyCommand PanelOff = new("PANEL_OFF");
    public static readonly LegacyCommand Mots = new("MOTS");
    public static readonly LegacyCommand Track = new("TRACK");
    public static readonly LegacyCommand Random = new("RANDOM");
    public static readonly LegacyCommand Repeat = new("REPEAT");
    public static readonly LegacyCommand Join = new("JOIN");
    public static readonly LegacyCommand AllStandby = new("ALL_STANDBY");
    public static readonly LegacyCommand Sleep = new("SLEEP");
    public static readonly LegacyCommand Play = new("PLAY");
    public static readonly LegacyCommand Stop = new("STOP");
    public static readonly LegacyCommand PictureFormat = new("PICTURE_FORMAT");
    public static readonly LegacyCommand PictureMode = new("PICTURE_MODE");
    public static readonly LegacyCommand PictureSize = new("PICTURE_SIZE");
    public static readonly LegacyCommand PMute = new("PMUTE");
    public static readonly LegacyCommand Format3D = new("FORMAT_3D");
    public static readonly LegacyCommand Format2D = new("FORMAT_2D");
    public static readonly LegacyCommand Continue = new("CONTINUE");
    public static readonly LegacyCommand Release = new("RELEASE");

    /// <summary>
    /// All instances are static fields, so this runs once for each of them during type
    /// initialization.
    /// </summary>
    private LegacyCommand(string command)
    {
        Command = command;
        // Holds only the millisecond component of the local clock at that moment, a value from 0
        // to 999, and it never changes afterwards.
        Timestamp = DateTime.Now.Millisecond;
    }

    public string Command { get; }

    public int Timestamp { get; }
}
