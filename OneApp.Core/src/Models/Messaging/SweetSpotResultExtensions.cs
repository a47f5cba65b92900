using OneApp.Core.Models.Product.SweetSpot;

namespace OneApp.Core.Models.Messaging;

public static class SweetSpotResultExtensions
{
    /// <summary>
    /// A notification telling the result of a sweet spot request with the measured spot and the
    /// limits it was checked against, e.g. "LimitsTooFar - L:4.2, R:3.9 (SweetSpotLimits - Min: 1,
    /// Max: 4, Ratio: 2)". Success shows as a success, anything else as an error.
    /// </summary>
    public static NotificationMessage ToNotificationMessage(this SweetSpotResult result, SweetSpot sweetSpot, SweetSpotLimits limits) =>
        new($"{result} - {sweetSpot} ({limits})", result is SweetSpotResult.Success ? NotificationType.Success : NotificationType.Error);
}
