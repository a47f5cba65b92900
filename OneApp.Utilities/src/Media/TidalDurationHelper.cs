/*
 * Turns a count of seconds into short duration text such as "1 hr 2 min" or "2 min 5 sec", then
 * puts the whole string in upper or lower case.
 */
namespace OneApp.Utilities.Media;

public static class TidalDurationHelper
{
    public static string GetDurationAsFriendlyText(int playlistDurationInSeconds, bool useUpperCaseLetters)
    {
        var duration = TimeSpan.FromSeconds(playlistDurationInSeconds);

        string durationText;
        // From one hour up, seconds are dropped, so 3725 s gives "1 hr 2 min". Zero or negative
        // input falls through to "0 sec".
        if (duration.TotalHours >= 1)
        {
            durationText = $"{(int)duration.TotalHours} hr {duration.Minutes} min";
        }
        else if (duration.Minutes > 0)
        {
            durationText = $"{duration.Minutes} min {duration.Seconds} sec";
        } else if (duration.Seconds > 0)
        {
            durationText = $"{duration.Seconds} sec";
        }
        else
        {
            durationText = "0 sec";
        }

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
