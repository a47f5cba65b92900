/*
 * Shows earlier releases in a non-selectable collection view, one EarlierReleasesSingleView per
 * item, and a centered label when the list is empty. Both the collection view and the empty label
 * are exposed for outside code to fill with items and a message.
 */
using OneApp.Controls.ViewModels.Common;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.Lists;

public class EarlierReleasesListView : ContentView
{
    public EarlierReleasesListView()
    {
        SetupUI();
    }

    public CollectionView CollectionView { get; private set; }

    public LabelBase EmptyCollectionLabel { get; private set; }

    private void SetupUI()
    {
        // The label is created before the collection view because SetupEmptyView places this label
        // into the empty view.
        EmptyCollectionLabel = new B31Label
        {
            MaxLines = 3,
            HorizontalTextAlignment = TextAlignment.Center,
        };

        CollectionView = new CollectionView
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            ItemTemplate = new DataTemplate(typeof(EarlierReleasesSingleView)),
            SelectionMode = SelectionMode.None,
            EmptyView = SetupEmptyView()
        };

        Content = CollectionView;
    }

    private ContentView SetupEmptyView()
    {
        var temView = new ContentView();
        temView.Content = new StackLayout
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Children = { EmptyCollectionLabel },
        };
        return temView;
    }
}
