/*
 * Adds no views of its own; what it shows comes from the page model through ListArchetype.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Light;

namespace OneApp.Pages.Products.Settings.Light;

internal class LightSettingsPage : ListArchetype
{
    public LightSettingsPage(LightSettingsPageModel pageModel) : base(pageModel) { }
}
