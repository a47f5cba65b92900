/*
 * Turns artist bio text into a MAUI FormattedString in which each regex match becomes an
 * underlined, tappable span. The text between matches becomes plain spans. Tapping a link span
 * runs the caller's command with the match's id and type. The assembled string passes through
 * ReplaceBrTagsWithNewLines before it is returned.
 */
using System.Text.RegularExpressions;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OneApp.Extensions;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.Helpers.Music;

public static class TidalArtistBioHelper
{
    public static Microsoft.Maui.Controls.FormattedString GetFormattedStringWithLinks(string text, ICommand command)
    {
        var formattedString = new Microsoft.Maui.Controls.FormattedString();
        var matches = Regex.Matches(text, TidalArtistBioConstants.ArtistBioTextRegexPattern);

        int lastIndex = 0;
        foreach (Match match in matches)
        {
            const int matchGroupsRequired = 4;

            // Groups includes group 0, so four means the pattern's three capture groups. A match
            // with fewer groups is skipped without moving lastIndex, so its text ends up in the
            // next preceding or remaining span.
            if (match.Groups.Count >= matchGroupsRequired)
            {
                string matchType = match.Groups[1].Value;
                string matchId = match.Groups[2].Value;
                string linkText = match.Groups[3].Value;

                // Add the preceding text
                string precedingText = text.Substring(lastIndex, match.Index - lastIndex);

                // When a match starts at index 0 or right where the previous one ended,
                // precedingText is empty and an empty span is still added.
                formattedString.Spans.Add(new Span
                {
                    Text = precedingText
                });

                // Create the span for the matched link
                var span = new Span
                {
                    Text = linkText,
                    TextDecorations = TextDecorations.Underline
                };

                span.GestureRecognizers.Add(
                    new TapGestureRecognizer
                    {
                        Command = command,
                        CommandParameter = new TidalArtistBioCommandParameter(matchId, matchType)
                    });

                formattedString.Spans.Add(span);

                // Example: a match at index 10 with length 25 sets lastIndex to 35, which is where
                // the next preceding text starts.
                lastIndex = match.Index + match.Length;
            }
        }

        // Add any remaining text after the last match
        if (lastIndex < text.Length)
        {
            string remainingText = text.Substring(lastIndex);
            formattedString.Spans.Add(new Span { Text = remainingText });
        }

        return formattedString.ReplaceBrTagsWithNewLines();
    }
}
