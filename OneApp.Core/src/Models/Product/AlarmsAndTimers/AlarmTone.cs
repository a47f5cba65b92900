namespace OneApp.Core.Models.Product.AlarmsAndTimers;

/// <summary>
/// A tone the product can sound as an alarm.
/// </summary>
public class AlarmTone
{
    public AlarmTone(string value)
    {
        Value = value;
    }

    public string Value { get; }
}
