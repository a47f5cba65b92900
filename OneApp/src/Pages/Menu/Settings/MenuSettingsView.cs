/*
 * Declares the settings menu page, whose list content comes entirely from the list archetype base
 * and the given view model.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Settings;
using OneApp.PageModels.Menu.Settings.AppLanguage;

namespace OneApp.Pages.Menu.Settings;

public class MenuSettingsView : ListArchetype
{
    public MenuSettingsView(MenuSettingsViewModel viewModel) : base(viewModel)
    {
    }
}
