using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.About;

namespace OneApp.Pages.Menu.About;

/// <summary>
/// About the app; layout and content come from the archetype and page model.
/// </summary>
public class MenuAboutPage : FixedArchetype
{
    public MenuAboutPage(MenuAboutPageModel model) : base(model)
    {
    }
}
