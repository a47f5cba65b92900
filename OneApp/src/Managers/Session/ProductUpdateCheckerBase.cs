using OneApp.Core.Interfaces;

namespace OneApp.Managers.Session;

/// <summary>
/// What the product update checkers share: when a cached result has gone stale and how a product
/// is named in the log.
/// </summary>
public abstract class ProductUpdateCheckerBase
{
    /// <summary>
    /// How long a cached check is trusted before the product is asked again.
    /// </summary>
    protected static readonly TimeSpan UpdateCheckInterval = TimeSpan.FromHours(1);

    protected static bool IsItTimeForAnotherUpdateCheck(DateTime lastCheckedTimestampInUTC)
    {
        return DateTime.UtcNow - lastCheckedTimestampInUTC >= UpdateCheckInterval;
    }

    protected static string GetProductLogName(IProduct product)
    {
        return $"[{product?.ProductInfo?.FriendlyName}]";
    }
}
