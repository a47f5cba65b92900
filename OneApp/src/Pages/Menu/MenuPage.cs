/*
 * Builds the main menu page as a fixed archetype whose content is a three-row grid holding a
 * vertical list of command cells. The constructor assembles the grid and the list and assigns them
 * to Container. The list's rows come from the MenuItems collection on the page's binding context,
 * with one CommandActionCell per item.
 */
using OneApp.Controls.ViewModels.ListItems.Actions;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu;

namespace OneApp.Pages.Menu
{
    public class MenuPage : FixedArchetype
	{
		public MenuPage(MenuModel viewModel) : base(viewModel)
		{
            Container = CreateMenuPageContent();
        }

        private View CreateMenuPageContent() 
        {
            var grid = CreateGrid();
            var verticalStackLayout = CreateStackLayout();

            grid.AddWithSpan(verticalStackLayout, 1);

            return grid;
        }

        private Grid CreateGrid()
        {
            var grid = new Grid
            {
                RowSpacing = 0
            };

            // The star and two-star rows split the height left after the Auto row is measured in a
            // 1:2 ratio; for example, 600 spare units give 200 to this row and 400 to the last.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });

            return grid;
        }

        private VerticalStackLayout CreateStackLayout()
        {
            var verticalStackLayout = new VerticalStackLayout
            {
                Spacing = 0
            };

            // Bound by path, so the list follows whatever MenuItems holds on the binding context
            // the stack inherits from the page.
            verticalStackLayout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(MenuModel.MenuItems));

            // Each item gets a fresh CommandActionCell, and BindableLayout makes that item the
            // cell's BindingContext.
            BindableLayout.SetItemTemplate(verticalStackLayout, new DataTemplate(() => {
                return new CommandActionCell();
            }));

            return verticalStackLayout;
        }
    }
}
