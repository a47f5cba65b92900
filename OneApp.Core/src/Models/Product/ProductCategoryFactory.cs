/*
 * Groups product software platforms into categories through one extension method, so a caller
 * writes software.GetProductCategoryBySoftware() and acts on the returned category.
 */
using OneApp.Core.Interfaces;

namespace OneApp.Core.Models.Product
{
    /// <summary>
    /// Holds no state; the whole mapping lives in the switch below, so a new platform stays Unknown
    /// until a case is added there.
    /// </summary>
    public static class ProductCategoryFactory
    {
        /// <summary>
        /// Maps each software platform to the category used for grouping; any value not listed,
        /// including ones added later, falls to Unknown.
        /// </summary>
        public static ProductCategory GetProductCategoryBySoftware(this ProductSoftware software)
        {
            switch (software)
            {
                // Unknown is listed explicitly but gives the same result as the default branch.
                case ProductSoftware.Unknown:
                    return ProductCategory.Unknown;
                // Stacked labels share the next return, so DRATEDEX_II, for example, yields
                // SoundSystems like every other label in this group.
                case ProductSoftware.DRATEDEX:
                case ProductSoftware.DRATEDEX_TurnKey:
                case ProductSoftware.DRATEDEX_II:
                case ProductSoftware.DRATEDEX_II_Stage:
                case ProductSoftware.SoundHeart:
                case ProductSoftware.Mozart:
                case ProductSoftware.Zenith:
                    return ProductCategory.SoundSystems;
                // Each platform in this group, V200 for example, yields Television.
                case ProductSoftware.VideoEngine3:
                case ProductSoftware.V200:
                case ProductSoftware.V300:
                case ProductSoftware.VideoEngine1:
                    return ProductCategory.Television;
                case ProductSoftware.ZaldeLio50:
                case ProductSoftware.ZaldeLio90:
                    return ProductCategory.Zaldelio;
                case ProductSoftware.DranoLorConverter:
                case ProductSoftware.EssenceMarkI:
                case ProductSoftware.Legacy:
                    return ProductCategory.Old;
                default:
                    return ProductCategory.Unknown;
            }
        }
    }
}
