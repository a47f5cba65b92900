/*
 * Picks the leader product for multiroom views and lists the peers that can be expanded under it.
 * For a Dratedex product the leader is the integrated-with product, or the product its active
 * source points to. For a Mozart product it is its multiroom master, or the product itself.
 * Otherwise the selected product is the leader, or the first selectable product when none is
 * selected. The last leader returned is kept in _leader, and IsFollower reads it, so IsFollower
 * reflects the most recent GetLeaderProductAsync call.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Mozart.Models;

namespace OneApp.Application.Managers;

public class MultiroomManager(
    Lazy<ITinyMessengerHub> messengerHub,
    Lazy<IProductManager> productManager,
    Lazy<INotificationManager> notificationManager,
    Lazy<IProductList> productList) : IMultiroomManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MultiroomManager");

    // Leader here is a product that is using Multiroom, its own or IntegratedSetups. It is a leader of expanded Products
    private IProduct? _leader;

    private IProductManager ProductManager => productManager.Value;
    private IProductList ProductList => productList.Value;

    public async Task<IProduct?> GetLeaderProductAsync()
    {
        var product = ProductManager.SelectedProduct;

        if (product is not null)
        {
            if (product is Dratedex.Models.DratedexProduct dratedexProduct)
            {
                var integratedProduct = dratedexProduct.IntegratedSetup.GetIntegratedWithProduct();
                var activeSource = product.Sources.ActiveSource;

                if (activeSource is not null && integratedProduct is not null &&
                    integratedProduct.ProductInfo.JabberId.Equals(activeSource.SourceProductJid))
                {
                    // Returning the cached instance when it is equal keeps _leader's reference. A
                    // different integrated product is returned without being cached in _leader.
                    if (integratedProduct.Equals(_leader))
                    {
                        return _leader;
                    }

                    return integratedProduct;
                }

                // Falls back to resolving the active source's jabber id. When that resolves to
                // nothing, control falls through to the checks shared by all product kinds below.
                if (!string.IsNullOrEmpty(activeSource?.SourceProductJid))
                {
                    IProduct? sourceProduct = productList.Value.ResolveByJabberId(activeSource.SourceProductJid);

                    if (sourceProduct is not null)
                    {
                        return _leader = sourceProduct;
                    }
                }
            }
            else if (product is MozartProduct mozartProduct)
            {
                IProduct? leaderProduct = await mozartProduct.Multiroom.GetMasterProductAsync();

                if (leaderProduct is not null)
                {
                    return _leader = leaderProduct;
                }

                // With no master, a Mozart product playing its own source is its own leader.
                // Otherwise it falls through and is still chosen by the shared checks below.
                if (mozartProduct.Sources.ActiveSource?.SourceProductJid == mozartProduct.ProductInfo.JabberId)
                {
                    return _leader = mozartProduct;
                }
            }

            // The equality check keeps the cached instance when the same product is chosen again.
            if (product.Equals(_leader))
            {
                return _leader;
            }

            return _leader = product;
        }

        // Reached only when nothing is selected.
        IProduct? firstProduct = GetFirstProduct();

        if (firstProduct is not null)
        {
            if (firstProduct.Equals(_leader))
            {
                return _leader;
            }

            return _leader = firstProduct;
        }

        return null;
    }

    public async Task<(IProduct? primaryProduct, List<IProduct>? secondaryProducts)>
        GetAllExpandableProducts()
    {
        IProduct? leaderProduct = await GetLeaderProductAsync();

        if (leaderProduct is null)
        {
            return (null, null);
        }

        List<string>? multiroomEligiblePeers = await leaderProduct.Multiroom.GetPossiblePeersAsync();

        if (multiroomEligiblePeers is not null)
        {
            _logger.Info($"Multiroom peers from product, count: {multiroomEligiblePeers.Count}: {string.Join(", ", multiroomEligiblePeers)}");
        }
        else
        {
            _logger.Info("Multiroom peers from product, no peers for multiroom");
        }

        // Removes duplicate ids and drops ids that do not resolve to a product. It excludes
        // products that both support Bnr and are integrated-setup slaves, excludes secondary
        // products, and sorts by home-view index. A null peer list gives a null product list.
        List<IProduct>? allExpandableProducts = multiroomEligiblePeers?
            .Distinct()
            .Select(x => ProductList.ResolveByJabberId(x))
            .Where(x => x is not null)
            .Cast<IProduct>()
            .Where(w => !w.ProductType.Capabilities.BnrCapabilities.SupportsBnr || !w.IntegratedSetup.IsIntegratedSetupSlave)
            .Where(w => !w.ProductInfo.IsSecondary)
            .OrderBy(x => x.ProductInfo.HomeViewSortIndex)
            .ToList()!;

        IEnumerable<string?>? resultSerials = allExpandableProducts?.Select(x => x.ProductInfo.Serial);
        if (resultSerials is not null)
        {
            _logger.Info($"Multiroom peers after sorting, count: {resultSerials.Count()}: {string.Join(", ", resultSerials)}");
        }

        return (leaderProduct, allExpandableProducts);
    }

    public bool IsFollower(IProduct product)
    {
        // Matches followers by jabber id, not by reference. A null leader or a null follower list
        // counts as not a follower.
        var isFollower = _leader?.Multiroom.Followers?.Any(f => f.ProductInfo.JabberId == product.ProductInfo.JabberId);

        return isFollower.HasValue && isFollower.Value;
    }

    private IProduct? GetFirstProduct()
    {
        // First product that can be selected, in AllProducts order, or null when there is none.
        IEnumerable<IProduct> products = ProductManager.AllProducts.Where(x => x.CanBeSelected);

        if (products is not null && products.Any())
        {
            return products.FirstOrDefault();
        }

        return null;
    }
}
