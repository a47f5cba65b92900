/*
 * Hosts one CommandActionCell as the item view for SortableCollectionView and keeps that same cell
 * across binding-context changes. On Android it detaches the cell before the base handler passes
 * on the new context, then reattaches it. Other platforms just pass the change through.
 */
using OneApp.Controls.Views.ListItems.Actions;

namespace OneApp.Controls.Views.Sortable;

public class SortableItemView : ContentView
{
    CommandActionCell _content;

    public SortableItemView()
    {
        _content = new CommandActionCell();
        Content = _content;
    }

    protected override void OnBindingContextChanged()
    {
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            Content = null;
        }

        base.OnBindingContextChanged();

        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            Content = _content;
        }
    }
}
