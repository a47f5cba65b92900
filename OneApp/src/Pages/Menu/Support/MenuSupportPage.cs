/*
 * Declares the support menu page, whose list content comes from the list archetype base.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Support;

namespace OneApp.Pages.Menu.Support;

public class MenuSupportPage : ListArchetype
{
    public MenuSupportPage(MenuSupportPageModel pageModel) : base(pageModel)
    {
    }
}
