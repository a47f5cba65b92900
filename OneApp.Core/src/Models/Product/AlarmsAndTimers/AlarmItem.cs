namespace OneApp.Core.Models.Product.AlarmsAndTimers;

/// <summary>
/// An alarm on a product. Products that name alarms by text keep that text in AlarmIdAsString;
/// AlarmId then holds it as a Guid when it is one, else Guid.Empty.
/// </summary>
public class AlarmItem
{
    public AlarmItem(AlarmAction alarmAction, bool autoRepeat, bool enabled = true, Guid? id = null, string friendlyName = null, AlarmSchedule alarmSchedule = null)
    {
        AlarmAction = alarmAction;
        AutoRepeat = autoRepeat;
        Enabled = enabled;
        AlarmId = id;
        AlarmIdAsString = id?.ToString();
        AlarmLabel = friendlyName;
        AlarmSchedule = alarmSchedule;
    }

    public AlarmItem(AlarmAction alarmAction, bool autoRepeat, bool enabled = true, string id = null, string friendlyName = null, AlarmSchedule alarmSchedule = null)
        : this(alarmAction, autoRepeat, enabled, Guid.TryParse(id, out Guid guid) ? guid : Guid.Empty, friendlyName, alarmSchedule)
    {
        AlarmIdAsString = id;
    }

    public AlarmAction AlarmAction { get; set; }

    public bool AutoRepeat { get; set; }

    public bool Enabled { get; set; }

    public Guid? AlarmId { get; set; }

    public string AlarmIdAsString { get; set; }

    public string AlarmLabel { get; set; }

    public AlarmSchedule AlarmSchedule { get; set; }
}
