/*
 * Developer menu view based on ListArchetype; its constructor only hands the view model to the
 * archetype and adds nothing itself.
 */
using Microsoft.Maui.Graphics;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer;

namespace OneApp.Pages.Menu.Developer;

public class MenuDeveloperView : ListArchetype
{
    public MenuDeveloperView(MenuDeveloperViewModel viewModel) : base(viewModel)
    {
    }
}
