/*
 * Declares a developer page that hands its view model to the list layout base class and adds no
 * behavior of its own.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.Certification;

namespace OneApp.Pages.Menu.Developer.Certification;

public class DeveloperAdvancedSoundOptionsPage : ListArchetype
{
    public DeveloperAdvancedSoundOptionsPage(DeveloperAdvancedSoundOptionsPageViewModel viewModel) : base(viewModel)
    {
    }
}
