using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductControl;
using OneApp.Core.Models.ProductControl.Configuration;

namespace OneApp.Zenith.Providers.ProductControl;

/// <summary>
/// The control screen of a Zenith product: its battery and software tiles, and the links to set up
/// the products it controls, rename it and update it. Built anew on every read.
/// </summary>
public static class ZenithProductControlConfigurations
{
    private static ProductControlConfiguration Default => new(
        tiles:
        [
            new(ProductControlTileTypes.Battery, 4),
            new(ProductControlTileTypes.Software, 4),
        ],
        links:
        [
            ProductControlLinkTypes.SetupProductsHalo,
            ProductControlLinkTypes.NameChange,
            ProductControlLinkTypes.Software,
        ]
    );

    public static ProductControlConfiguration GetFromProductType(ProductType productType) => Default;
}
