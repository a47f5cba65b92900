/*
 * A list page whose layout and behaviour all come from ListArchetype; the constructor only
 * forwards the view model.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem;

public class ProductListForAssetsView : ListArchetype
{
    public ProductListForAssetsView(ProductListForAssetsViewModel model) : base(model)
    {
    }
}
