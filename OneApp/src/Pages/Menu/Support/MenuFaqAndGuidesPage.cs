/*
 * Shows FAQ and guide entries through the list archetype and only passes its page model to the
 * base.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Support;

namespace OneApp.Pages.Menu.Support
{
    public class MenuFaqAndGuidesPage : ListArchetype
    {
        public MenuFaqAndGuidesPage(MenuFaqAndGuidesPageModel pageModel) : base(pageModel)
        {
        }
    }
}
