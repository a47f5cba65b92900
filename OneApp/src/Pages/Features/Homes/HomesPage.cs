using OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Homes;

namespace OneApp.Pages.Features.Homes;

/// <summary>
/// The user's homes: one cell a home (tapping it opens the home's edit page) and the note on
/// products in no home; the footer's buttons suggest homes or create one.
/// </summary>
public class HomesPage : ContentArchetype
{
    public HomesPage(HomesPageModel model) : base(model)
    {
        var homesList = new VerticalStackLayout { Spacing = 0 };
        homesList.SetBinding(IsVisibleProperty, nameof(HomesPageModel.IsHomesEnabled));
        BindableLayout.SetItemsSource(homesList, model.GroupedList);
        BindableLayout.SetItemTemplateSelector(homesList, new ActionCellDataTemplateSelector());

        var unassignedProducts = new DescriptionView();
        unassignedProducts.SetBinding(DescriptionView.TextProperty, nameof(HomesPageModel.UnassignedProductsText));
        unassignedProducts.SetBinding(IsVisibleProperty, nameof(HomesPageModel.DisplayUnassignedProductsText));

        Container = new VerticalStackLayout
        {
            Spacing = 0,
            Children = { homesList, unassignedProducts }
        };
    }
}
