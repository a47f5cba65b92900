/*
 * Defines static feature checks for Mozart products. Each check is built once, as a
 * CompositeAndFeature over a product-software condition, a minimum software version, or both. The
 * version thresholds are kept in private fields, so each feature reads its threshold from one
 * place.
 */
using System;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Feature;
using OneApp.Core.Models.Product;

namespace OneApp.Mozart.Features;

public static class MozartProductFeatures
{
    private static readonly Version MinimumVersionForRemoteMozartApi = new(2, 2);
    private static readonly Version MinimumVersionForDigitalPowerLinkApi = new(3, 4);
    /// <summary>
    /// These four-part versions set thresholds down to build and revision, while 2.2 and 3.4 give
    /// only major and minor.
    /// </summary>
    private static readonly Version MinimumVersionForMozartTidal = new(3, 4, 2, 0);
    private static readonly Version MinimumVersionForEdgeBracket = new(1, 5, 30434, 0);

    public static IProductFeature RemoteApiForMozart { get; } =
            new CompositeAndFeature(
                new ProductSoftwareProductFeature(ProductSoftware.MozartDevice),
                new VersionedProductFeature(MinimumVersionForRemoteMozartApi)
            );

    public static IProductFeature StereoPairDigitalPowerLinkApi { get; } =
            new CompositeAndFeature(
                new ProductSoftwareProductFeature(ProductSoftware.MozartDevice),
                new VersionedProductFeature(MinimumVersionForDigitalPowerLinkApi)
            );

    public static IProductFeature ProductHasTidalSupport { get; } =
        new CompositeAndFeature(
             new CompositeAndFeature(
                new ProductSoftwareProductFeature(ProductSoftware.MozartDevice),
                new VersionedProductFeature(MinimumVersionForMozartTidal)
            )
        );

    /// <summary>
    /// Unlike the other three features, this one tests only the minimum version and has no
    /// product-software condition.
    /// </summary>
    public static IProductFeature EdgeBracket { get; } =
          new CompositeAndFeature(
              new VersionedProductFeature(MinimumVersionForEdgeBracket)
          );
}
