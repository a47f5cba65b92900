using OneApp.Core.Models.Product.Media;

namespace OneApp.Core.Models.Product.AlarmsAndTimers;

/// <summary>
/// What an alarm or timer does when it fires: the kind of action, the id of what it plays and the
/// volume to play it at.
/// </summary>
public class AlarmAction
{
    public AlarmAction()
    {
    }

    public AlarmAction(string alarmActionId, int alarmDuration, AlarmTypeEnum? alarmType, int alarmVolume, MusicProviderTypesEnum musicProvider)
    {
        AlarmActionId = alarmActionId;
        AlarmDuration = alarmDuration;
        AlarmType = alarmType;
        AlarmVolume = alarmVolume;
        MusicProvider = musicProvider;
    }

    public string AlarmActionId { get; set; }

    public int AlarmDuration { get; set; }

    public AlarmTypeEnum? AlarmType { get; set; }

    public int AlarmVolume { get; set; }

    public MusicProviderTypesEnum MusicProvider { get; set; }
}
