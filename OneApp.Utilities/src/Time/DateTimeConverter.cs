namespace OneApp.Utilities.Time;

public static class DateTimeConverter
{
    /// <summary>
    /// The current UTC time as seconds since the Unix epoch, the form the music services give
    /// their own "time added" values in.
    /// </summary>
    public static double ConvertDateTimeToUtcTimestamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// The hours and minutes of a time of day given in seconds since midnight; seconds are dropped.
    /// </summary>
    public static TimeSpan HoursAndMinutesSinceMidnightAsTimeSpan(int secondsSinceMidnight)
    {
        return new TimeSpan(secondsSinceMidnight / 3600, secondsSinceMidnight % 3600 / 60, 0);
    }
}
