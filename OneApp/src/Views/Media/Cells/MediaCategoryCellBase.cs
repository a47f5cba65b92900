/*
 * Base for media category cells: a vertical stack that starts with a header bound to
 * CategoryHeaderViewModel, unless a subclass turns that off. Subclasses append their own content
 * below the header through AddContent.
 */
using CommunityToolkit.Maui.Markup;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.Controls.Styles;

namespace OneApp.Views.Media.Cells;

public class MediaCategoryCellBase : ContentView
{
    private readonly StackLayout _rootStack;

    public MediaCategoryCellBase()
    {
        VerticalOptions = LayoutOptions.Start;

        _rootStack = new StackLayout
        {
            Spacing = SharedDimens.Spacing16,
        };

        Content = _rootStack;

        // A virtual property read in the constructor dispatches to the subclass override, so
        // overrides must return a value that does not depend on the subclass constructor body.
        if (CategoryWithHeader)
        {
            MediaCategoryHeaderView header = new MediaCategoryHeaderView();

            header.Bind(BindableObject.BindingContextProperty, nameof(MediaCategoryViewModelBase.CategoryHeaderViewModel));

            _rootStack.Children.Add(header);
        }
    }

    public virtual bool CategoryWithHeader => true;

    /// <summary>
    /// Adds to the end of the stack, so content appears in call order after any header.
    /// </summary>
    protected void AddContent(View content) =>
        _rootStack.Children.Add(content);
}
