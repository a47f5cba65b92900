/*
 * Demo page listing eleven typography label styles, headings H1 to H5 and then body styles B11 to
 * B41, each captioned with its own style name and stacked top to bottom in a ContentView that
 * becomes the archetype's Container.
 */
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsLabelsView : ContentArchetype
{
    public FormsLabelsView(FormsLabelsViewModel model)
        : base(model)
    {
        InitializeContent();
    }

    private void InitializeContent()
    {
        // The labels use fixed text rather than view-model bindings, so their content does not
        // depend on the model passed in.
        var stackLayout = new StackLayout
        {
            Children =
            {
                new H1Label {Text = "H1 label here"},
                new H2Label {Text = "H2 label here"},
                new H3Label {Text = "H3 label here"},
                new H4Label {Text = "H4 label here"},
                new H5Label {Text = "H5 label here"},
                new B11Label {Text = "B11 label here"},
                new B12Label {Text = "B12 label here"},
                new B21Label {Text = "B21 label here"},
                new B22Label {Text = "B22 label here"},
                new B31Label {Text = "B31 label here"},
                new B41Label {Text = "B41 label here"},
            },
        };

        Container = new ContentView {Content = stackLayout};
    }
}
