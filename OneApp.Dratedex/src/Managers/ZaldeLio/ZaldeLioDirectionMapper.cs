/*
 * Converts speaker direction values between the API's RadiationDirection and the ZaldeLio model's
 * ZaldeLioDirection in both directions, and turns a directivity setting into a ZaldeLioDirection.
 * For the five named directions the two maps are inverses, with side directions on one side paired
 * with front-corner directions on the other. Any other input becomes the target enum's unknown
 * value.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Models.Zaldelio;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;

namespace OneApp.Dratedex.Managers.ZaldeLio;

public static class ZaldeLioDirectionMapper
{
    /// <summary>
    /// A side direction becomes the matching front corner, so LeftSide gives LeftFront; Unkown and
    /// any other unlisted value give Unknown.
    /// </summary>
    public static ZaldeLioDirection MapRadiationDirectionToZaldeLioDirection(RadiationDirection radiationDirection) =>
        radiationDirection switch
        {
            RadiationDirection.Front => ZaldeLioDirection.Front,
            RadiationDirection.LeftBack => ZaldeLioDirection.LeftBack,
            RadiationDirection.LeftSide => ZaldeLioDirection.LeftFront,
            RadiationDirection.RightBack => ZaldeLioDirection.RightBack,
            RadiationDirection.RightSide => ZaldeLioDirection.RightFront,
            _ => ZaldeLioDirection.Unknown,
        };

    /// <summary>
    /// Reverses the map above, so RightFront gives RightSide; Unknown and any other unlisted value,
    /// such as Wide, Narrow or Omni, give Unkown, so a directivity-derived value does not
    /// round-trip.
    /// </summary>
    public static RadiationDirection MapDirectionToRadiationDirection(ZaldeLioDirection direction) =>
        direction switch
        {
            ZaldeLioDirection.Front => RadiationDirection.Front,
            ZaldeLioDirection.LeftBack => RadiationDirection.LeftBack,
            ZaldeLioDirection.LeftFront => RadiationDirection.LeftSide,
            ZaldeLioDirection.RightBack => RadiationDirection.RightBack,
            ZaldeLioDirection.RightFront => RadiationDirection.RightSide,
            _ => RadiationDirection.Unkown,
        };

    /// <summary>
    /// Medium directivity carries no spread of its own, so it falls back to the radiation
    /// direction, except on ZaldeLio 50, which reports Wide. With the default Unkown direction,
    /// Medium on other products gives Unknown.
    /// </summary>
    public static ZaldeLioDirection MapDirectivity(
        IProduct? product,
        Directivity? directivity,
        RadiationDirection radiationDirection = RadiationDirection.Unkown) =>
        directivity switch
        {
            Directivity.Medium =>
                IsZaldeLio50(product)
                    ? ZaldeLioDirection.Wide
                    : MapRadiationDirectionToZaldeLioDirection(radiationDirection),
            Directivity.Narrow => ZaldeLioDirection.Narrow,
            Directivity.Omni => ZaldeLioDirection.Omni,
            _ => ZaldeLioDirection.Unknown,
        };

    /// <summary>
    /// A null product or null ProductType makes the left side null, the comparison false, and the
    /// product is then treated as not ZaldeLio 50.
    /// </summary>
    private static bool IsZaldeLio50(IProduct? product) =>
        product?.ProductType?.ProductSoftware == ProductSoftware.ZALDELIO50;
}
