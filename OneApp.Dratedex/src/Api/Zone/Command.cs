/*
 * Defines the fixed set of remote-control commands, each pairing a relative URL path with the
 * Core.Feature it depends on. CommandsApi substitutes Path into its "{command}" placeholder to
 * build run, continuous-run and release requests. RequiredFeature records which zone feature each
 * command belongs to. Paths are grouped by prefix: Stream, Cursor, List, Menu, Device, Record and
 * Generic.
 */
namespace OneApp.Dratedex.Api.Zone
{
    /// <summary>
    /// A remote-control command: the path appended under /RalvinexZone/Zone/ and the zone feature it
    /// depends on. Instances exist only as the static fields below because the constructor is
    /// private.
    /// </summary>
    public class Command
    {
        /// <summary>
        /// Play, Pause and Stop each require their own matching feature.
        /// </summary>
        public static readonly Command Play = new Command("Stream/Play", Core.Feature.Play);
        public static readonly Command Pause = new Command("Stream/Pause", Core.Feature.Pause);
        public static readonly Command Stop = new Command("Stream/Stop", Core.Feature.Stop);

        /// <summary>
        /// Wind and Rewind both require Feature.Wind, and Forward and Backward both require
        /// Feature.Skip, so one feature covers each pair of directions.
        /// </summary>
        public static readonly Command Wind = new Command("Stream/Wind", Core.Feature.Wind);
        public static readonly Command Rewind = new Command("Stream/Rewind", Core.Feature.Wind);
        public static readonly Command Forward = new Command("Stream/Forward", Core.Feature.Skip);
        public static readonly Command Backward = new Command("Stream/Backward", Core.Feature.Skip);
        /// <summary>
        /// All ten Cursor commands, from Select through Clear, depend on the single Feature.Cursor.
        /// </summary>
        public static readonly Command CursorSelect = new Command("Cursor/Select", Core.Feature.Cursor);
        public static readonly Command CursorUp = new Command("Cursor/Up", Core.Feature.Cursor);
        public static readonly Command CursorDown = new Command("Cursor/Down", Core.Feature.Cursor);
        public static readonly Command CursorLeft = new Command("Cursor/Left", Core.Feature.Cursor);
        public static readonly Command CursorRight = new Command("Cursor/Right", Core.Feature.Cursor);
        public static readonly Command CursorExit = new Command("Cursor/Exit", Core.Feature.Cursor);
        public static readonly Command CursorBack = new Command("Cursor/Back", Core.Feature.Cursor);
        public static readonly Command CursorPageUp = new Command("Cursor/PageUp", Core.Feature.Cursor);
        public static readonly Command CursorPageDown = new Command("Cursor/PageDown", Core.Feature.Cursor);
        public static readonly Command CursorClear = new Command("Cursor/Clear", Core.Feature.Cursor);

        /// <summary>
        /// StepUp and StepDown share Feature.Step, while PreviousElement has a feature of its own.
        /// </summary>
        public static readonly Command ListStepUp = new Command("List/StepUp", Core.Feature.Step);
        public static readonly Command ListStepDown = new Command("List/StepDown", Core.Feature.Step);
        public static readonly Command ListPreviousElement = new Command("List/PreviousElement", Core.Feature.PreviousElement);

        public static readonly Command ListShuffle = new Command("List/Shuffle", Core.Feature.Shuffle);
        public static readonly Command ListRepeat = new Command("List/Repeat", Core.Feature.Repeat);
        
        public static readonly Command MenuRoot = new Command("Menu/Root", Core.Feature.Root);
        /// <summary>
        /// The field is named MenuOption but its path segment is plural, "Menu/Options"; only the
        /// path string goes into the request URL.
        /// </summary>
        public static readonly Command MenuOption = new Command("Menu/Options", Core.Feature.Options);
        public static readonly Command MenuSetup = new Command("Menu/Setup", Core.Feature.Setup);
        public static readonly Command MenuContents = new Command("Menu/Contents", Core.Feature.Contents);
        public static readonly Command MenuFavorites = new Command("Menu/Favorites", Core.Feature.Favorites);
        public static readonly Command MenuElectronicProgramGuide = new Command("Menu/ElectronicProgramGuide", Core.Feature.ElectronicProgram);
        public static readonly Command MenuVideoOnDemand = new Command("Menu/VideoOnDemand", Core.Feature.VideoOnDemand);
        public static readonly Command MenuText = new Command("Menu/Text", Core.Feature.Text);
        /// <summary>
        /// The path spells "HbbTV" with a capital V, unlike the field and feature names; the path
        /// string is what gets bound into the URL.
        /// </summary>
        public static readonly Command MenuHbbTv = new Command("Menu/HbbTV", Core.Feature.HbbTv);

        public static readonly Command DeviceInformation = new Command("Device/Information", Core.Feature.Information);
        public static readonly Command DeviceEject = new Command("Device/Eject", Core.Feature.Eject);
        public static readonly Command DeviceTogglePower = new Command("Device/TogglePower", Core.Feature.TogglePower);
        public static readonly Command DeviceLanguages = new Command("Device/Languages", Core.Feature.Languages);
        public static readonly Command DeviceSubtitles = new Command("Device/Subtitles", Core.Feature.Subtitles);
        public static readonly Command DeviceOneWayJoin = new Command("Device/OneWayJoin", Core.Feature.OnewayJoin);
        public static readonly Command DeviceMots = new Command("Device/Mots", Core.Feature.Mots);

        public static readonly Command Record = new Command("Record/Record", Core.Feature.Record);

        /// <summary>
        /// The four colour keys differ only in path and all require Feature.Generic.
        /// </summary>
        public static readonly Command GenericBlue = new Command("Generic/Blue", Core.Feature.Generic);
        public static readonly Command GenericRed = new Command("Generic/Red", Core.Feature.Generic);
        public static readonly Command GenericGreen = new Command("Generic/Green", Core.Feature.Generic);
        public static readonly Command GenericYellow = new Command("Generic/Yellow", Core.Feature.Generic);

        /// <summary>
        /// The four MyButton commands sit under the Device path and all require Feature.Device.
        /// </summary>
        public static readonly Command DeviceMyButton1 = new Command("Device/MyButton1", Core.Feature.Device);
        public static readonly Command DeviceMyButton2 = new Command("Device/MyButton2", Core.Feature.Device);
        public static readonly Command DeviceMyButton3 = new Command("Device/MyButton3", Core.Feature.Device);
        public static readonly Command DeviceMyButton4 = new Command("Device/MyButton4", Core.Feature.Device);

        /// <summary>
        /// The class does not override Equals, so Commands compare by reference; because every
        /// Command is one of the shared static instances, two references are equal exactly when
        /// they name the same command.
        /// </summary>
        private Command(string path, Core.Feature requiredFeature)
        {
            Path = path;
            RequiredFeature = requiredFeature;
        }

        /// <summary>
        /// Relative path such as "Cursor/Up". It contains a slash and is bound as a whole into the
        /// "{command}" placeholder.
        /// </summary>
        public string Path { get; }
        public Core.Feature RequiredFeature { get; }
    }
}
