/*
 * Demo page for grids that puts an empty StackLayout with 20-unit spacing inside a ContentView and
 * uses that as its Container; its loaded-and-visible hook only calls the base.
 */
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Resources.Styles;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsGridsView : ContentArchetype
{
    public FormsGridsView(ContentArchetypeViewModel model) : base(model)
    {
        InitializeContent();
    }

    private void InitializeContent()
    {
        var stackLayout = new StackLayout {Spacing = 20};

        Container = new ContentView {Content = stackLayout};
    }

    protected override void OnViewLoadedAndVisible()
    {
        base.OnViewLoadedAndVisible();
    }
}
