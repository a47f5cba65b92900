namespace OneApp.Core.Models.Product.AlarmsAndTimers;

/// <summary>
/// The media or standby choice an alarm is set to play, as picked on the alarm page.
/// </summary>
public class AlarmInfo
{
    public AlarmInfo(string name, AlarmTypeEnum alarmType, string id, string imageUrl = null)
    {
        Name = name;
        AlarmType = alarmType;
        Id = id;
        ImageUrl = imageUrl;
    }

    public string Name { get; set; }

    public AlarmTypeEnum AlarmType { get; set; }

    public string Id { get; set; }

    public string ImageUrl { get; set; }

    public static AlarmInfo CreateStandby() => new(string.Empty, AlarmTypeEnum.Standby, string.Empty);

    public static AlarmInfo CreateAllStandby() => new(string.Empty, AlarmTypeEnum.AllStandby, string.Empty);
}
