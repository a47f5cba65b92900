/*
 * Shows a developer sample of three player progress bars, each built from its own model on
 * PlayerProgressExamplesPageViewModel and captioned by a heading.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.Navigation;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;
using OneApp.PageModels.Noba;
using OneApp.Views.Player;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class PlayerProgressViewTypes : ContentArchetype
{
    public PlayerProgressViewTypes(PlayerProgressExamplesPageViewModel viewModel)
        : base(viewModel)
    {
        H3Label labelType1 = new H3Label
        {
            Text = "With Tidal quality tags:",
            Margin = new Thickness(SharedDimens.Spacing16, 0),
        };

        H3Label labelType2 = new H3Label
        {
            Text = "With live label (radio):",
            Margin = new Thickness(SharedDimens.Spacing16, 0),
        };

        H3Label labelType3 = new H3Label
        {
            Text = "Normal music playback:",
            Margin = new Thickness(SharedDimens.Spacing16, 0),
        };

        PlayerProgressView progress1 = new(viewModel.ProgressViewModelTags);
        PlayerProgressView progress2 = new(viewModel.ProgressViewModelLive);
        PlayerProgressView progress3 = new(viewModel.ProgressViewModelNormal);

        // IsLive is set after progress2 was built, on the same model object that progress2 holds.
        viewModel.ProgressViewModelLive.IsLive = true;

        // The display order is live, tags, normal, which differs from the order the views were
        // declared in.
        Container = new StackLayout
        {
            Children =
            {
                labelType2, progress2,
                labelType1, progress1,
                labelType3, progress3,
            }
        };
    }
}
