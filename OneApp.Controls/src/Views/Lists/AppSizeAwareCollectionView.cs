using OneApp.Controls.ViewModels.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Images;
using OneApp.Styles;

namespace OneApp.Controls.Views.Lists;

/// <summary>
/// List of selectable items that takes the height of all its rows instead of scrolling, for use
/// inside a page that scrolls already. Each row shows the item's text and a check mark while it is
/// selected; tapping a row selects that item and clears every other one. Only reassigning Items
/// rebuilds the rows.
/// </summary>
public class AppSizeAwareCollectionView : VerticalStackLayout
{
    public static readonly BindableProperty ItemsProperty = BindableProperty.Create(
        propertyName: nameof(Items),
        returnType: typeof(List<SelectableItemViewModel>),
        declaringType: typeof(AppSizeAwareCollectionView),
        defaultValue: null,
        propertyChanged: (bindable, _, _) => ((AppSizeAwareCollectionView)bindable).BuildRows());

    public AppSizeAwareCollectionView()
    {
        Spacing = 0;
    }

    public List<SelectableItemViewModel> Items
    {
        get => (List<SelectableItemViewModel>)GetValue(ItemsProperty);
        set => SetValue(ItemsProperty, value);
    }

    private void BuildRows()
    {
        Children.Clear();
        if (Items == null)
        {
            return;
        }

        foreach (var item in Items)
        {
            Children.Add(CreateRow(item));
        }
    }

    private View CreateRow(SelectableItemViewModel item)
    {
        var row = new Grid
        {
            BindingContext = item,
            HeightRequest = 48,
            Margin = new Thickness(8, 4),
            BackgroundColor = RalvinexColors.ActionGrey,
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = 48 },
            },
        };

        var text = new B11Label { VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(16, 0, 0, 0) };
        text.SetBinding(Label.TextProperty, nameof(SelectableItemViewModel.Text));
        row.Add(text, 0, 0);

        var checkmark = new CustomImage { LocalImage = ImageType.Checkmark, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
        checkmark.SetBinding(IsVisibleProperty, nameof(SelectableItemViewModel.IsSelected));
        row.Add(checkmark, 1, 0);

        var tap = new TapGestureRecognizer();
        tap.Tapped += (_, _) => Select(item);
        row.GestureRecognizers.Add(tap);
        return row;
    }

    private void Select(SelectableItemViewModel selected)
    {
        // Clears the others first, so the selected item's change is the last one raised.
        foreach (var item in Items.Where(i => i != selected))
        {
            item.IsSelected = false;
        }

        selected.IsSelected = true;
    }
}
