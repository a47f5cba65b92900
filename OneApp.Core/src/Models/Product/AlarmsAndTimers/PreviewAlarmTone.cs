namespace OneApp.Core.Models.Product.AlarmsAndTimers;

/// <summary>
/// A tone to play once at a volume for a number of seconds, so the user can hear it.
/// </summary>
public class PreviewAlarmTone
{
    public string AlarmTone { get; set; }

    public int Duration { get; set; }

    public int Volume { get; set; }
}
