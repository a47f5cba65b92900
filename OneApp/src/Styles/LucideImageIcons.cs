using OneApp.Core.Models.FontImage;

namespace OneApp.Styles;

/// <summary>
/// The icon names the design-system example pages use, each pointing at the app's own icon-font
/// glyph for the same picture (the app ships no other icon font; a device is shown by the
/// Bluetooth glyph, as in the Bluetooth device lists).
/// </summary>
public static class LucideImageIcons
{
    public const FontImageEnum Plus = FontImageEnum.Plus;
    public const FontImageEnum PlusBox = FontImageEnum.Plus_fill;
    public const FontImageEnum Pen = FontImageEnum.Edit;
    public const FontImageEnum Trash = FontImageEnum.Trash;
    public const FontImageEnum Star = FontImageEnum.Favourite;
    public const FontImageEnum BatteryLow = FontImageEnum.Battery_25;
    public const FontImageEnum BatteryMedium = FontImageEnum.Battery_50;
    public const FontImageEnum BatteryCharging = FontImageEnum.Charging;
    public const FontImageEnum Phone = FontImageEnum.Bluetooth;
    public const FontImageEnum Laptop = FontImageEnum.Bluetooth;
    public const FontImageEnum Tablet = FontImageEnum.Bluetooth;
}
