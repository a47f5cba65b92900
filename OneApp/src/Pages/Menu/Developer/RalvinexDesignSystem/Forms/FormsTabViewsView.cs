/*
 * Demo page for tab views that puts an empty StackLayout with 10-unit spacing inside a ContentView
 * and uses that as its Container.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsTabViewsView : ContentArchetype
{
    public FormsTabViewsView(FormsTabViewsViewModel model)
        : base(model)
    {
        InitializeContent();
    }

    private void InitializeContent()
    {
        var stackLayout = new StackLayout {Spacing = 10};

        Container = new ContentView {Content = stackLayout};
    }
}
