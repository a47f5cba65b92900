/*
 * Turns br tags in every span of a FormattedString into platform newlines.
 */
using System.Text.RegularExpressions;

namespace OneApp.Extensions;

public static class FormattedStringExtensions
{
    public static FormattedString ReplaceBrTagsWithNewLines(this FormattedString formattedString)
    {
        var resultString = new FormattedString();
        // Matches forms such as "<br>", "<br/>" and "< BR / >"; the match ignores case.
        const string brPattern = @"<\s*br\s*/?>";

        foreach (var span in formattedString.Spans)
        {
            // The original span objects are edited in place and then shared with the result.
            if (span != null) span.Text = Regex.Replace(span.Text, brPattern, Environment.NewLine, RegexOptions.IgnoreCase);

            resultString.Spans.Add(span);
        }

        return resultString;
    }
}
