/*
 * Converts preset button names and alarm tone names between enum values and their lowercase string
 * forms.
 */
using OneApp.Core.Models.Product.Action;

namespace OneApp.Mozart.Extensions;

internal static class MozartAlarmsAndTimersExtensions
{
    /// <summary>
    /// Null passes through as null; a button other than the four presets throws
    /// NotImplementedException.
    /// </summary>
    public static string? Convert(this MozartActionButtonName? presetName)
        => presetName switch
        {
            MozartActionButtonName.Preset1 => "preset1",
            MozartActionButtonName.Preset2 => "preset2",
            MozartActionButtonName.Preset3 => "preset3",
            MozartActionButtonName.Preset4 => "preset4",
            null => null,
            _ => throw new NotImplementedException()
        };

    /// <summary>
    /// Matching is exact, so "Alarm_1" or any other unlisted string throws NotImplementedException
    /// rather than picking a tone.
    /// </summary>
    public static MozartActionToneName ConvertToneName(this string toneName)
        => toneName switch
        {
            "alarm_1" => MozartActionToneName.Alarm_1,
            "alarm_2" => MozartActionToneName.Alarm_2,
            _ => throw new NotImplementedException()
        };

    /// <summary>
    /// Null stays null, and the two known tones give back the same strings the string overload
    /// accepts.
    /// </summary>
    public static string? ConvertToneName(this MozartActionToneName? toneName)
        => toneName switch
        {
            MozartActionToneName.Alarm_1 => "alarm_1",
            MozartActionToneName.Alarm_2 => "alarm_2",
            null => null,
            _ => throw new NotImplementedException()
        };
}
