using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Homes;
using OneApp.Views.Cells;

namespace OneApp.Pages.Features.Homes;

/// <summary>
/// Creates a home: its name and the products not yet in a home (tap one to select it); the
/// footer's button creates it.
/// </summary>
public class HomesCreatePage : ContentArchetype
{
    public HomesCreatePage(HomesCreatePageModel model) : base(model)
    {
        var products = new VerticalStackLayout { Spacing = 0 };
        BindableLayout.SetItemsSource(products, model.HomesProductActionCells);
        BindableLayout.SetItemTemplate(products, new DataTemplate(() => new HomesProductActionCellView()));

        Container = new VerticalStackLayout
        {
            Spacing = 0,
            Children = { new FormFieldView { BindingContext = model.NameEditVM }, products }
        };
    }
}
