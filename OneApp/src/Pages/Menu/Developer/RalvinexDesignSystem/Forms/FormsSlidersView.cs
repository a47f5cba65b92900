/*
 * Demo page for sliders that shows an H3 NativeSliders heading in a zero-spacing stack, wrapped in
 * a ContentView used as its Container.
 */
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsSlidersView : ContentArchetype
{
    public FormsSlidersView(FormsSlidersViewModel model)
        : base(model)
    {
        InitializeContent();

        // This runs after InitializeContent so the flag lands on the ContentView just assigned; on
        // Android that container then takes no touch input.
        if (Device.RuntimePlatform == Device.Android)
        {
            Container.InputTransparent = true;
        }
    }

    private void InitializeContent()
    {
        var stackLayout = new StackLayout();
        stackLayout.Spacing = 0;

        stackLayout.Children.Add(new H3Label {Text = "NativeSliders"});

        Container = new ContentView {Content = stackLayout};
    }
}
