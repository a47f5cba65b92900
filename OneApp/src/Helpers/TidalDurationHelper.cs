/*
 * Formats a number of seconds as short text in hours and minutes, minutes and seconds, or seconds.
 */
using System;

namespace OneApp.Helpers
{
    public static class TidalDurationHelper
    {
        public static string GetDurationAsFriendlyText(int playlistDurationInSeconds, bool useUpperCaseLetters = false)
        {
            TimeSpan timeSpan = TimeSpan.FromSeconds(playlistDurationInSeconds);
            string durationText;

            // TotalHours keeps durations over a day in hours, so 90061 gives "25 hr 1 min".
            // Seconds are dropped once hours appear.
            if ((int)timeSpan.TotalHours > 0)
            {
                durationText = $"{(int)timeSpan.TotalHours} hr {timeSpan.Minutes} min";
            }
            else if (timeSpan.Minutes > 0)
            {
                durationText = $"{timeSpan.Minutes} min {timeSpan.Seconds} sec";
            }
            else if (timeSpan.Seconds > 0)
            {
                durationText = $"{timeSpan.Seconds} sec";
            }
            else
            {
                // Zero and negative inputs end here, because negative components never pass the >
                // 0 checks. For example, -30 gives "0 sec".
                durationText = "0 sec";
            }

            // Both ToUpper and ToLower use the current culture.
            if (useUpperCaseLetters)
            {
                durationText = durationText.ToUpper();
            }
            else
            {
                durationText = durationText.ToLower();
            }

            return durationText;
        }
    }
}
