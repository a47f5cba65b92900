/*
 * Holds the display state of one alarm or timer entry: whether it is enabled and editable, its
 * recurring days, the alarm or timer model it wraps, and an image url or preset icon. Every
 * constructor argument is optional, so a bare instance is enabled and not editable, with no days,
 * alarm or timer, an empty image url and no preset icon.
 */
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Product.AlarmsAndTimers;

namespace OneApp.ViewModels.ProductControl.Alarms;

public class AlarmViewModel : ViewModelBase
{
    public AlarmViewModel(bool enabled = true,
        List<AlarmRecuringDayViewModel>? daysInWeek = null,
        AlarmItem? alarmItem = null,
        TimerItem? timerItem = null,
        string? imageUrl = null,
        MenuIcons presetIcon = MenuIcons.None,
        bool isEditable = false)
    {
        IsEditable = isEditable;
        AlarmItem = alarmItem;
        DaysInWeek = daysInWeek;
        Enabled = enabled;
        TimerItem = timerItem;
        ImageUrl = imageUrl ?? string.Empty;
        // Both branches produce presetIcon, so the value is stored as given.
        PresetIcon = presetIcon == MenuIcons.None ? MenuIcons.None : presetIcon;
    }

    public List<AlarmRecuringDayViewModel>? DaysInWeek { get; set; }
    public AlarmItem? AlarmItem { get; set; }
    public TimerItem? TimerItem { get; set; }
    public bool Enabled { get; set; }
    public string ImageUrl { get; set; }
    public MenuIcons PresetIcon { get; set; } = MenuIcons.None;
    /// <summary>
    /// With no setter, only the constructor can fix this value.
    /// </summary>
    public bool IsEditable { get; }
}
