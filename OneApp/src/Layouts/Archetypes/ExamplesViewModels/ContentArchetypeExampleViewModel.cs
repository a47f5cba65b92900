using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Extensions;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.Layouts.Archetypes.ExamplesViewModels;

/// <summary>
/// This class is a usage example only. It shows how "ContentArchetype" should be used,
/// with the models that is supported.
/// </summary>
public class ContentArchetypeExampleViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Shows a single hero button with an empty command.
    /// </summary>
    public ContentArchetypeExampleViewModel()
    {
        PageTitle = "Content archetype";

        FooterViewModel.UseHeroButton("Hero button", new RelayCommand(EmptyCommand));
        // The footer is static on this page.
        FooterViewModel.IsStatic = true;
    }

    /// <summary>
    /// This is a test method to get a running example.
    /// </summary>
    private void EmptyCommand() { }
}
