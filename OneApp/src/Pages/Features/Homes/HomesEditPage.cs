using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Homes;
using OneApp.Views.Cells;

namespace OneApp.Pages.Features.Homes;

/// <summary>
/// Edits a home: its name, its products and, below, the products in no home (tapping a product
/// moves it in or out); the changes are saved on leaving, the more menu deletes the home.
/// </summary>
public class HomesEditPage : ContentArchetype
{
    public HomesEditPage(HomesEditPageModel model) : base(model)
    {
        var selected = new VerticalStackLayout { Spacing = 0 };
        BindableLayout.SetItemsSource(selected, model.SelectedHomesProductActionCells);
        BindableLayout.SetItemTemplate(selected, new DataTemplate(() => new HomesProductActionCellView()));

        var unselected = new VerticalStackLayout { Spacing = 0 };
        unselected.SetBinding(IsVisibleProperty, nameof(HomesEditPageModel.ShowUnSelectedHomesProductActionCells));
        BindableLayout.SetItemsSource(unselected, model.UnselectedHomesProductActionCells);
        BindableLayout.SetItemTemplate(unselected, new DataTemplate(() => new HomesProductActionCellView()));

        Container = new VerticalStackLayout
        {
            Spacing = 0,
            Children = { new FormFieldView { BindingContext = model.NameEditVM }, selected, unselected }
        };
    }
}
