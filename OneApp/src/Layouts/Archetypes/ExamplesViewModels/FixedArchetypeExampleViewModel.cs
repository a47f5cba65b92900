using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Extensions;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.Layouts.Archetypes.ExamplesViewModels;

/// <summary>
/// This class is a usage example only. It shows how "FixedArchetypeModel" should be used,
/// with the models that is supported.
/// </summary>
public class FixedArchetypeExampleViewModel : FixedArchetypeModel
{
    public FixedArchetypeExampleViewModel()
    {
        PageTitle = "Fixed Archetype";
        // The big title is hidden so more of the fixed screen is left for content.
        BigTitleVisible = false;
        FooterViewModel.UseHeroButton("Hero button", new RelayCommand(EmptyCommand));
    }

    /// <summary>
    /// This is a test method to get a running example.
    /// </summary>
    private void EmptyCommand() { }
}
