using OneApp.ViewModels.Media;

namespace OneApp.Views.Media;

/// <summary>
/// Header of a group on a media details page: the category header bound to the group's
/// GroupHeaderVM. Its BindingContext is the MediaDetailsGroup.
/// </summary>
public class MediaDetailsGroupHeaderView : ContentView
{
    public MediaDetailsGroupHeaderView()
    {
        var header = new MediaCategoryHeaderView();
        header.SetBinding(BindingContextProperty, nameof(MediaDetailsGroup.GroupHeaderVM));
        Content = header;
    }
}
