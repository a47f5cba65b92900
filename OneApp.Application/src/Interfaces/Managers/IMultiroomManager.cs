using OneApp.Core.Interfaces;

namespace OneApp.Application.Interfaces.Managers;

/// <summary>
/// Leader and follower roles among products in multiroom.
/// </summary>
public interface IMultiroomManager
{
    /// <summary>
    /// Info: Leader is a product that is primary in a multi-room setting.
    /// A product mostly has a 'linked-list' in it that lets you determine 'who's any product's leader product?'.
    /// To determine the leader, primaryProductUnitId should be null for all Multiroom related products
    /// </summary>
    public Task<IProduct?> GetLeaderProductAsync();

    /// <summary>
    /// Returns the primary, null if none, and a list of secondaries that may be empty.
    /// </summary>
    public Task<(IProduct? primaryProduct, List<IProduct> secondaryProducts)> GetAllExpandableProducts();

    public bool IsFollower(IProduct product);
}
