/*
 * List cell that adds a tags row under the title and description, bound to the TagsVM of the
 * cell's context.
 */
using OneApp.Controls.Views.Media;

namespace OneApp.Views.Media.Cells;

public class MediaListItemCell : MediaListItemCellBase
{
    private readonly TagsListView _tagsListView;

    public MediaListItemCell()
    {
        _tagsListView = new TagsListView { Padding = new Thickness(0, 4, 0, 0)};
        AddTags(_tagsListView);
        _tagsListView.SetBinding(BindingContextProperty, "TagsVM");
    }
}
