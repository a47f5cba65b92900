/*
 * Demo page that stacks two loading spinners with descriptions, each built from its own view-model
 * property passed through the constructor, in a StackLayout used directly as the archetype's
 * Container.
 */
using OneApp.Controls.LoadingSpinners;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsLoadingSpinnersView : ContentArchetype
{
    public FormsLoadingSpinnersView(FormsLoadingSpinnerViewModel viewModel) : base(viewModel)
    {
        var stackLayout = new StackLayout();
        Container = stackLayout;

        var loadingSpinner = new LoadingSpinnerWithDescription(viewModel.LoadingSpinnerVM);
        stackLayout.Children.Add(loadingSpinner);

        var loadingSpinnerLongText = new LoadingSpinnerWithDescription(viewModel.LoadingSpinnerLongTextVM);
        stackLayout.Children.Add(loadingSpinnerLongText);
    }
}
