using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Logging;

namespace OneApp.SharedPlatforms.Developer;

/// <summary>
/// Names products in developer logs, so the lines of several connected products can be told apart.
/// </summary>
public static class DeveloperProductHelper
{
    /// <summary>
    /// The product's friendly name, or <paramref name="defaultValue"/> when there is none.
    /// </summary>
    public static string? GetDebuggingOwnerName(IProduct? product, string? defaultValue = null)
    {
        var name = product?.FriendlyName;
        return string.IsNullOrEmpty(name) ? defaultValue : name;
    }

    /// <summary>
    /// The friendly name in the product info, or <paramref name="defaultValue"/> when there is none.
    /// </summary>
    public static string? GetDebuggingOwnerName(ProductInfo? productInfo, string? defaultValue = null)
    {
        var name = productInfo?.FriendlyName;
        return string.IsNullOrEmpty(name) ? defaultValue : name;
    }

    public static ILogger CreateLoggerWithOwnerName(string name, IProduct? product, string? defaultOwnerName = null)
    {
        return CreateLoggerWithOwnerName(name, GetDebuggingOwnerName(product, defaultOwnerName));
    }

    /// <summary>
    /// A logger whose name carries the owner and, when given, the serial.
    /// </summary>
    public static ILogger CreateLoggerWithOwnerName(string name, string? ownerName, string? serial = null)
    {
        return string.IsNullOrEmpty(serial)
            ? LoggerFactory.CreateLogger($"{name}[ownerName={ownerName}]")
            : LoggerFactory.CreateLogger($"{name}[ownerName={ownerName}, serial={serial}]");
    }

    /// <summary>
    /// One line for the developer pages and logs: level, charge state and the times left for each
    /// battery, right before left for earbuds.
    /// </summary>
    public static string FormatBatteryInfo(this ProductBatteryInfo? productBatteryInfo)
    {
        if (productBatteryInfo is null)
        {
            return "no battery info";
        }

        return productBatteryInfo.LeftBatteryInfo is null
            ? FormatBatteryInfo(productBatteryInfo.SingleOrRightBatteryInfo)
            : $"R: {FormatBatteryInfo(productBatteryInfo.SingleOrRightBatteryInfo)} L: {FormatBatteryInfo(productBatteryInfo.LeftBatteryInfo)}";
    }

    private static string FormatBatteryInfo(BatteryInfo? batteryInfo)
    {
        if (batteryInfo is null)
        {
            return "N/A";
        }

        var text = $"{batteryInfo.BatteryLevel?.ToString() ?? "?"}% {batteryInfo.ChargeState}";
        if (batteryInfo.RemainingPlayTime is { } playTime)
        {
            text += $", play {playTime:hh\\:mm}";
        }

        if (batteryInfo.RemainingChargingTime is { } chargingTime)
        {
            text += $", charge {chargingTime:hh\\:mm}";
        }

        return text;
    }
}
