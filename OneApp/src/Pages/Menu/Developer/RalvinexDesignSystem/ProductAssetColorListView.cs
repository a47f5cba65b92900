/*
 * A list page for a product asset colour view model; ListArchetype supplies all layout and
 * behaviour, and the constructor only forwards the model.
 */
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Displays;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;
using OneApp.Styles;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem;

public class ProductAssetColorListView : ListArchetype
{
    public ProductAssetColorListView(ProductAssetColorListViewModel model) : base(model)
    {
    }
}
