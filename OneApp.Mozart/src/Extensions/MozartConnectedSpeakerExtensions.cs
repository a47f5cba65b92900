/*
 * Converts a Mozart speaker record into the core OutputSpeaker, copying most fields directly and
 * re-parsing the two enums by member name.
 */
using OneApp.Core.Models.Product.Output;

namespace OneApp.Mozart.Extensions;

internal static class MozartConnectedSpeakerExtensions
{
    public static OutputSpeaker Convert(this MozartSpeaker mozartSpeaker)
    {
        // The TryParse results are ignored. When a name has no counterpart in OutputType or
        // OutputStatus, the out variable holds that enum's default value and the speaker is still
        // returned.
        Enum.TryParse<OutputType>(mozartSpeaker.OutputType.ToString(), out var outputType);
        Enum.TryParse<OutputStatus>(mozartSpeaker.Status.ToString(), out var status);

        return new OutputSpeaker
        {
            IsDeleteable = mozartSpeaker.IsDeleteable,
            FirmwareUpdateAvailable = mozartSpeaker.FirmwareUpdateAvailable,
            FirmwareVersion = mozartSpeaker.FirmwareVersion,
            FriendlyName = mozartSpeaker.FriendlyName,
            Id = mozartSpeaker.Id,
            IsConfigurable = mozartSpeaker.IsConfigurable,
            MacAddress = mozartSpeaker.MacAddress,
            SerialNumber = mozartSpeaker.SerialNumber,
            SpeakerGroups = mozartSpeaker.SpeakerGroups,
            Type = mozartSpeaker.Type,
            TypeId = mozartSpeaker.TypeId,
            OutputType = outputType,
            Status = status
        };
    }
}
