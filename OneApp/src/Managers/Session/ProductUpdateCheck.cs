using OneApp.Core.Interfaces;

namespace OneApp.Managers.Session;

/// <summary>
/// The result of one software update check of a product, stamped with the time it was made.
/// </summary>
public class ProductUpdateCheck
{
    public ProductUpdateCheck(IProduct product, bool hasUpdate)
    {
        Product = product;
        JabberId = product?.ProductInfo?.JabberId;
        HasUpdate = hasUpdate;
        LastCheckedTimestampInUTC = DateTime.UtcNow;
    }

    public IProduct Product { get; }

    public string JabberId { get; }

    public bool HasUpdate { get; }

    public DateTime LastCheckedTimestampInUTC { get; }
}
