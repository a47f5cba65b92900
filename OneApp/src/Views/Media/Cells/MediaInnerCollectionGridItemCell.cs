/*
 * Grid cell fixed at 140 wide and 221 high, whose image and initials views are both built at the
 * 140 width.
 */
using OneApp.Controls.Views.Media;
using OneApp.Views.Images;

namespace OneApp.Views.Media.Cells;

public class MediaInnerCollectionGridItemCell : MediaGridItemCellBase
{
    public const int ConstantHeight = 221;

    private const int BottomSpacing = 20;
    private const int ItemWidth = 140;

    public MediaInnerCollectionGridItemCell()
    {
        HeightRequest = ConstantHeight;
        WidthRequest = ItemWidth;
        RootStack.WidthRequest = ItemWidth;
    }

    /// <summary>
    /// Runs from the base constructor before this constructor's body, which works because ItemWidth
    /// is a compile-time constant.
    /// </summary>
    protected override MediaImageView CreateImageView()
    {
        return new MediaImageView(ItemWidth);
    }

    protected override InitialsView CreateInitialsView()
    {
        return new InitialsGridView(ItemWidth);
    }
}
