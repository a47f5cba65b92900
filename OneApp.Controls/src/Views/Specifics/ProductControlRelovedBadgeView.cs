using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.Views.Specifics;

/// <summary>
/// "Reloved" badge laid over the product picture of a pre-owned product; it scales with the
/// picture as the header shrinks.
/// </summary>
public class ProductControlRelovedBadgeView : ContentView
{
    private const double BadgeSize = 56;

    public ProductControlRelovedBadgeView()
    {
        Content = new CustomImage
        {
            LocalImage = ImageType.RelovedBadge,
            WidthRequest = BadgeSize,
            HeightRequest = BadgeSize,
        };
        AnchorX = 1;
        AnchorY = 0;
    }

    public void UpdateRelovedBadgeScale(double scale)
    {
        Scale = scale;
    }
}
