/*
 * Same fixed-size grid cell as its base, but the image view it builds gets a SeaShell background.
 */
using Microsoft.Maui.Graphics;
using OneApp.Views.Images;

namespace OneApp.Views.Media.Cells;

public class MediaHomeMediaGridItemViewCell : MediaInnerCollectionGridItemCell
{
    protected override MediaImageView CreateImageView()
    {
        var image = base.CreateImageView();
        image.SetBackgroundColor(Colors.SeaShell);
        return image;
    }
}
