/*
 * Case swap step that stacks a loading spinner with a description above a body text. Each child
 * takes its own sub-model from SwapCaseViewModel, so what shows and when is driven from there.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings.Swap.CaseSwap;

namespace OneApp.Pages.Products.Settings.Swap;

public class SwapCaseView : ImageContentArchetype
{
    readonly SwapCaseViewModel _viewModel;
    public SwapCaseView(SwapCaseViewModel viewModel)
        : base(viewModel, showLogo: true)
    {
        _viewModel = viewModel;

        StackLayout stackLayout = new StackLayout();

        // Container gets the stack before its children are added; it is the same instance, so the
        // children added later still appear.
        Container = stackLayout;

        LoadingSpinnerWithDescription loadingSpinner = new LoadingSpinnerWithDescription(viewModel.LoadingSpinnerVM);
        stackLayout.Children.Add(loadingSpinner);

        BodyTextView bodyTextView = new BodyTextView(viewModel.BodyTextVM);
        stackLayout.Children.Add(bodyTextView);
    }
}
