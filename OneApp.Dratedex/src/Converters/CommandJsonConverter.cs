/*
 * Converts the zone API's slash-separated command strings, such as "Stream/Play" or "Cursor/Up",
 * into Command enum values when reading JSON, and writes a Command back as a JSON string. Read
 * takes the current string token and resolves it through one switch, grouped by prefix: Stream,
 * Cursor, List, Menu, Device, Record and Generic. Write does not use that table and relies on the
 * enum's own ToString. The converter keeps no state between calls.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Zone;
using Command = OneApp.Dratedex.Api.Zone.Command;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Converters
{
	public class CommandJsonConverter : JsonConverter<Command>
	{
		/// <summary>
		/// Rewind and Wind both map to Wind, so writing that value back cannot restore Rewind.
		/// </summary>
		public override Command Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			// GetString throws if the current token is not a string. A JSON null gives a null
			// string, which matches no case and so reaches default.
			switch (reader.GetString())
			{
				// Each case compares the whole string, prefix included, exactly and
				// case-sensitively. So "stream/play" or a bare "Play" falls through to default and
				// throws.
				case "Stream/Play":
					return Command.Play;
				case "Stream/Pause":
					return Command.Pause;
				case "Stream/Stop":
					return Command.Stop;
				case "Stream/Rewind":
				case "Stream/Wind":
					return Command.Wind;
				case "Stream/Forward":
					return Command.Forward;
				case "Stream/Backward":
					return Command.Backward;

				case "Cursor/Select":
					return Command.CursorSelect;
				case "Cursor/Up":
					return Command.CursorUp;
				case "Cursor/Down":
					return Command.CursorDown;
				case "Cursor/Left":
					return Command.CursorLeft;
				case "Cursor/Right":
					return Command.CursorRight;
				case "Cursor/Exit":
					return Command.CursorExit;
				case "Cursor/Back":
					return Command.CursorBack;
				case "Cursor/PageUp":
					return Command.CursorPageUp;
				case "Cursor/PageDown":
					return Command.CursorPageDown;
				case "Cursor/Clear":
					return Command.CursorClear;

				case "List/StepUp":
					return Command.ListStepUp;
				case "List/StepDown":
					return Command.ListStepDown;
				case "List/PreviousElement":
					return Command.ListPreviousElement;
				case "List/Shuffle":
					return Command.ListShuffle;
				case "List/Repeat":
					return Command.ListRepeat;

				case "Menu/Root":
					return Command.MenuRoot;
				case "Menu/Option":
					return Command.MenuOption;
				case "Menu/Setup":
					return Command.MenuSetup;
				case "Menu/Contents":
					return Command.MenuContents;
				case "Menu/Favorites":
					return Command.MenuFavorites;
				case "Menu/ElectronicProgramGuide":
					return Command.MenuElectronicProgramGuide;
				case "Menu/VideoOnDemand":
					return Command.MenuVideoOnDemand;
				case "Menu/Text":
					return Command.MenuText;
				case "Menu/HbbTV":
					return Command.MenuHbbTv;

				case "Device/Information":
					return Command.DeviceInformation;
				case "Device/Eject":
					return Command.DeviceEject;
				case "Device/TogglePower":
					return Command.DeviceTogglePower;
				case "Device/Languages":
					return Command.DeviceLanguages;
				case "Device/Subtitles":
					return Command.DeviceSubtitles;
				case "Device/OneWayJoin":
					return Command.DeviceOneWayJoin;
				case "Device/Mots":
					return Command.DeviceMots;

				case "Record/Record":
					return Command.Record;

				case "Generic/Blue":
					return Command.GenericBlue;
				case "Generic/Red":
					return Command.GenericRed;
				case "Generic/Green":
					return Command.GenericGreen;
				case "Generic/Yellow":
					return Command.GenericYellow;

				// Unknown command strings throw instead of giving a default value.
				default:
					throw new ArgumentException();
			}
		}

		/// <summary>
		/// Writes the enum name, such as "Play", not the "Stream/Play" form that is read, so the
		/// output cannot be read back by this converter.
		/// </summary>
		public override void Write(Utf8JsonWriter writer, Command value, JsonSerializerOptions options)
		{
			// Enum.ToString gives the member name for a defined value. For an undefined value,
			// such as (Command)999, it gives the number as text, so "999" is written.
			writer.WriteStringValue(value.ToString());
		}
	}
}
