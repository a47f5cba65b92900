/*
 * Shows a category header followed by a flex layout. The flex layout takes the context's
 * FlexLayoutVM as its own binding context, and its bindings resolve against that.
 */
using CommunityToolkit.Maui.Markup;
using OneApp.Controls.Views.Common;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.Controls.Styles;
namespace OneApp.Views.Media.Cells;

public class MediaCategoryFlexListCell : MediaCategoryCellBase
{
    public MediaCategoryFlexListCell()
    {
        VerticalOptions = LayoutOptions.Start;

        AppFlexlayout content = new()
        {
            VerticalOptions = LayoutOptions.Start,
            Margin = new Thickness(0, 0, 0, SharedDimens.Spacing20),
        };

        AddContent(content);

        content.Bind(BindableObject.BindingContextProperty, nameof(MediaCategoryFlexListCellViewModel.FlexLayoutVM));
    }
}
