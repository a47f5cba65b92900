/*
 * A CollectionView that renders each item with SortableItemView and turns drag reordering on or
 * off through the IsSortable bindable property. Changing IsSortable fires OnSortChange, which
 * calls ToggleSortable. That sets CanReorderItems and changes the right-hand image of each
 * CommandActionCellViewModel in ItemsSource: a sort image when sortable, a chevron otherwise.
 * Items of other types are left unchanged.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.Views.Sortable;

public class SortableCollectionView : CollectionView
{
    public static readonly BindableProperty IsSortableProperty =
        BindableProperty.Create(
            nameof(IsSortable),
            typeof(bool),
            typeof(SortableCollectionView),
            false,
            BindingMode.OneWay,
            propertyChanged: OnSortChange);

    public SortableCollectionView()
    {
        ItemTemplate = new DataTemplate(typeof(SortableItemView));
    }
    
    public bool IsSortable
    {
        get => (bool)GetValue(IsSortableProperty);
        set => SetValue(IsSortableProperty, value);
    }

    /// <summary>
    /// The property callback runs only when IsSortable changes value. Items added, or a new
    /// ItemsSource set, afterwards keep their previous RightImage until this is called again.
    /// </summary>
    public void ToggleSortable()
    {
        if (IsSortable)
            EnableSortable();
        else
            DisableSortable();
    }

    static void OnSortChange(BindableObject bindable, object oldValue, object newValue)
    {
        var scv = bindable as SortableCollectionView;
        scv?.ToggleSortable();
    }

    void EnableSortable()
    {
        CanReorderItems = true;

        // With a null source, CanReorderItems is still updated; only the image swap is skipped.
        if (ItemsSource == null) return;
        foreach (var item in ItemsSource)
        {
            // The type pattern also skips null items.
            if (item is CommandActionCellViewModel { } actionVm)
            {
                actionVm.RightImage = ImageType.Sort;
            }
        }
    }

    void DisableSortable()
    {
        CanReorderItems = false;

        if (ItemsSource == null) return;
        foreach (var item in ItemsSource)
        {
            if (item is CommandActionCellViewModel { } actionVm)
            {
                actionVm.RightImage = ImageType.Chevron;
            }
        }
    }
}
