/*
 * Formats a room compensation result as a short log line holding only its time stamp and
 * placement; a null result gives an empty string.
 */
using System.Text;

namespace OneApp.Mozart.Extensions;

internal static class MozartApiExtensions
{
    public static string AsLogString(this MozartRoomCompensationResult result)
    {
        var safeResult = new StringBuilder();
        if (result != null)
            safeResult.Append($"{nameof(MozartRoomCompensationResult.TimeStamp)}: {result.TimeStamp}, {nameof(MozartRoomCompensationResult.Placement)}: {result.Placement}");

        return safeResult.ToString();
    }
}
