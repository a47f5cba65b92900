/*
 * Describes one selectable alarm action as a radio list entry, keeping its alarm type, id, image
 * url and preset icon next to the name and information handed to the base class. Two factory
 * methods build the standby entries, which share the Standby icon and leave information, id and
 * image url empty.
 */
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Product.AlarmsAndTimers;
using OneApp.PageModels.Base;
using OneApp.Strings;
using OneApp.ViewModels.Media.Base;

namespace OneApp.ViewModels.ProductControl.Alarms;

public class AlarmActionItemViewModel : RadioSelectableViewModelBase
{
    /// <summary>
    /// Name and information go to the radio-selectable base; the other four values are kept here.
    /// </summary>
    public AlarmActionItemViewModel(string name, string information, AlarmTypeEnum alarmType, string id, string imageUrl, MenuIcons presetIcon)
        : base(name, information)
        {
            AlarmType = alarmType;
            Id = id;
            // A null image url becomes an empty string.
            ImageUrl = imageUrl ?? string.Empty;
            PresetIcon = presetIcon;
        }

    public AlarmTypeEnum AlarmType { get; set; }
    public string Id { get; set; }
    public string ImageUrl { get; set; }
    public MenuIcons PresetIcon { get; set; }

    /// <summary>
    /// Standby action has no id or image, only its icon.
    /// </summary>
    public static AlarmActionItemViewModel CreateStandby()
    {
        return new(
            FeatureResources.Standby,
            string.Empty,
            AlarmTypeEnum.Standby,
            string.Empty,
            string.Empty,
            MenuIcons.Standby);
    }

    /// <summary>
    /// Same shape as the standby entry, but with the AllStandby type and its own label, so both
    /// entries show the same icon.
    /// </summary>
    public static AlarmActionItemViewModel CreateAllStandby()
    {
        return new(
            FeatureResources.ProductAlarmTypeAllStandby,
            string.Empty,
            AlarmTypeEnum.AllStandby,
            string.Empty,
            string.Empty,
            MenuIcons.Standby);
    }
}
