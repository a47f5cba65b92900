/*
 * Settings list page that adds no views of its own and only passes its page model to
 * ListArchetype.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;

namespace OneApp.Pages.Products.Settings;

internal class SelectToneTouchPresetPage : ListArchetype
{
    public SelectToneTouchPresetPage(SelectToneTouchPresetPageModel viewModel) : base(viewModel)
    {
    }
}
