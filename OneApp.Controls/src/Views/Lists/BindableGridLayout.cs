/*
 * Lays out a list of selectable item view models as a grid of item views, Span columns wide with
 * as many auto-height rows as needed. Changing Items or Span rebuilds every child view and its tap
 * handling. Changing SelectedIndex only rewrites each item's IsSelected, which the views pick up
 * through bindings. A tap or an Android accessibility action selects that item and writes its
 * index back into SelectedIndex.
 */
using System.Runtime.CompilerServices;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.ViewModels.Common;
using OneApp.Controls.Views.ListItems.PlainItemViews;
using OneApp.Styles;

namespace OneApp.Controls.Views.Lists;

/// <summary>
/// Create a grid layout from a list of GridSelectableItemViewModels
/// </summary>
public class BindableGridLayout : ContentView
{
    public static readonly BindableProperty ItemsProperty = BindableProperty.Create(
        propertyName: nameof(Items),
        returnType: typeof(List<GridSelectableItemViewModel>),
        declaringType: typeof(BindableGridLayout),
        defaultValue: null,
        defaultBindingMode: BindingMode.OneWay,
        propertyChanged: OnItemsChanged);

    public static readonly BindableProperty SpanProperty = BindableProperty.Create(
        propertyName: nameof(Span),
        returnType: typeof(int),
        declaringType: typeof(BindableGridLayout),
        defaultValue: 3,
        defaultBindingMode: BindingMode.OneWay,
        propertyChanged: OnSpanChanged);

    /// <summary>
    /// The default of -1 matches no index, so nothing is selected until a value is set or an item
    /// is tapped.
    /// </summary>
    public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
        propertyName: nameof(SelectedIndex),
        returnType: typeof(int),
        declaringType: typeof(BindableGridLayout),
        defaultValue: -1,
        defaultBindingMode: BindingMode.OneWay,
        propertyChanged: OnSelectedIndexChanged);

    private readonly Grid _gridLayout;
    private readonly List<View> _views = [];

    public BindableGridLayout()
    {
        _gridLayout = new Grid
        {
            RowSpacing = 8,
            ColumnSpacing = 8
        };

        Content = _gridLayout;
    }

    /// <summary>
    /// Gets or sets the items for the grid layout
    /// </summary>
    public List<GridSelectableItemViewModel> Items
    {
        get => (List<GridSelectableItemViewModel>)GetValue(ItemsProperty);
        // Setting Items through this property rebuilds here as well as in OnItemsChanged.
        // Reassigning the same list instance raises no change callback, but it still rebuilds the
        // grid.
        set
        {
            SetValue(ItemsProperty, value);
            ApplyGridItems();
        }
    }

    /// <summary>
    /// Gets or sets the span for the grid layout, default values is 3.
    /// </summary>
    public int Span
    {
        get => (int)GetValue(SpanProperty);
        set => SetValue(SpanProperty, value);
    }

    /// <summary>
    /// Gets or sets the selected index.
    /// </summary>
    public int SelectedIndex
    {
        get => (int)GetValue(SelectedIndexProperty);
        set => SetValue(SelectedIndexProperty, value);
    }

    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(IsEnabled))
        {
            Opacity = IsEnabled ? 1.0 : 0.5;
        }
    }

    /// <summary>
    /// Marks only the item at selectedIndex as selected and clears the rest, so an out-of-range
    /// index such as -1 clears them all. It does nothing when Items is null and leaves
    /// SelectedIndex untouched.
    /// </summary>
    protected void SetSelection(int selectedIndex)
    {
        if (Items == null)
        {
            return;
        }

        // Set all items in the current grid to IsSelected = false, except for the selected one
        for (var i = 0; i < Items.Count; i++)
        {
            Items[i].IsSelected = i == selectedIndex;
        }
    }

    private static void OnItemsChanged(BindableObject bindable, object? oldValue,
        object? newValue)
    {
        if (bindable is BindableGridLayout grid)
        {
            grid.ApplyGridItems();
        }
    }

    private static void OnSpanChanged(BindableObject bindable, object? oldValue,
        object? newValue)
    {
        if (bindable is BindableGridLayout grid)
        {
            grid.ApplyGridItems();
        }
    }

    private static void OnSelectedIndexChanged(BindableObject bindable, object? oldValue,
        object? newValue)
    {
        if (bindable is BindableGridLayout gridLayout && newValue is int intValue)
        {
            gridLayout.SetSelection(intValue);
        }
    }

    /// <summary>
    /// AddItemViews fills _views before AddTapGestures walks it, so this order matters.
    /// </summary>
    private void ApplyGridItems()
    {
        AddItemViews();
        AddTapGestures();
    }

    private void AddItemViews()
    {
        // Each rebuild starts empty, dropping the old views and the recognizers attached to them.
        _gridLayout.Children.Clear();
        _gridLayout.RowDefinitions.Clear();
        _gridLayout.ColumnDefinitions.Clear();
        _views.Clear();

        // An empty or null list leaves the grid empty.
        if (Items == null || Items.Count == 0)
        {
            return;
        }

        // Define the grid structure
        var rows = (int)Math.Ceiling(Items.Count / (double)Span);
        // The row count is the item count divided by Span, rounded up: 7 items with Span 3 give 3
        // rows, and the last row holds one item.
        for (var i = 0; i < rows; i++)
        {
            _gridLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        }

        for (var i = 0; i < Span; i++)
        {
            // Star widths split the width evenly, so the columns keep the same size even when the
            // last row is short.
            _gridLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        }

        // Add ItemView instances to the grid
        var row = 0;
        var column = 0;
        // Items fill the grid row by row and wrap when column reaches Span: with Span 3, item
        // index 4 lands in row 1, column 1.
        for (var i = 0; i < Items.Count; i++)
        {
            var item = Items[i];
            var itemView = CreateView(item);
            Grid.SetRow(itemView, row);
            Grid.SetColumn(itemView, column);
            _gridLayout.Children.Add(itemView);
            _views.Add(itemView);
            // The Text path resolves against the item, which the factory set as the view's binding
            // context.
            itemView.SetBinding(AccessibilityBehaviour.DescriptionProperty, nameof(item.Text));
            column++;
            if (column < Span)
            {
                continue;
            }

            column = 0;
            row++;
        }
    }

    private void AddTapGestures()
    {
        for (var i = 0; i < _views.Count; i++)
        {
            // This per-iteration copy is for the lambda below. A for loop shares one i, so
            // capturing i would give every view the final count.
            var selected = i;
            var tapGesture = new TapGestureRecognizer();
            tapGesture.Command = new Command<int>(SetSelectionFromTap);
            // The index travels as the CommandParameter, so one command handler serves every view.
            tapGesture.CommandParameter = i;
            _views[i].GestureRecognizers.Add(tapGesture);

            AccessibilityHelper.SetAndroidAction(_views[i], () => { SetSelectionFromTap(selected); });
        }
    }

    /// <summary>
    /// SetSelection is called directly because assigning an unchanged SelectedIndex raises no
    /// change callback. When the index does change, the callback runs SetSelection again with the
    /// same value.
    /// </summary>
    private void SetSelectionFromTap(int selectedIndex)
    {
        SetSelection(selectedIndex);
        SelectedIndex = selectedIndex;
    }

    private View CreateView(GridSelectableItemViewModel item)
    {
        // Only TabStrip items get a tab-strip view; every other type uses the default grid item
        // view.
        switch (item.Type)
        {
            case AppGridCollectionItemTypes.TabStrip:
                return GridItemViewFactory.CreateTabStripItemView(item);
            default:
                return GridItemViewFactory.CreateDefaultGridItemView(item);
        }
    }

    private static class GridItemViewFactory
    {
        public static View CreateDefaultGridItemView(GridSelectableItemViewModel item)
        {
            // The active color falls back to the default black when the item has none. Text and
            // selection are bound, so later changes to the item reach the view.
            var view = new GridItemView
            {
                BindingContext = item,
                ActiveColor = item.ActiveColor ?? RalvinexColors.RalvinexBlack.ToSharedColor(),
            };
            view.SetBinding(GridItemView.TextProperty, nameof(item.Text));
            view.SetBinding(GridItemView.IsSelectedProperty, nameof(item.IsSelected));
            return view;
        }

        public static View CreateTabStripItemView(GridSelectableItemViewModel item)
        {
            // This follows the same pattern as the default view, except that the item's text binds
            // to the tab strip's Name.
            var view = new TabStripItemView
            {
                BindingContext = item,
                ActiveColor = item.ActiveColor ?? RalvinexColors.RalvinexBlack.ToSharedColor(),
            };
            view.SetBinding(TabStripItemView.NameProperty, nameof(item.Text));
            view.SetBinding(TabStripItemView.IsSelectedProperty, nameof(item.IsSelected));
            return view;
        }
    }
}
