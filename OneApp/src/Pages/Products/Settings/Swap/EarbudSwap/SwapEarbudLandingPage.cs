/*
 * Landing page for the earbud swap flow. It shows the logo and body text from BodyTextVM, and
 * places a dialog at the bottom of TopContainerGrid that takes its content from the model's
 * InvalidEarbudStateNotificationVM.
 */
using OneApp.Controls.Views.Lists;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings.Swap.EarbudSwap;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Dialogs;
using OneApp.PageModels.Features.Products.Settings.Swap.CaseSwap;

namespace OneApp.Pages.Products.Settings.Swap.EarbudSwap;

public class SwapEarbudLandingPage : ImageContentArchetype
{
    public SwapEarbudLandingPage(SwapEarbudLandingPageViewModel viewModel)
        : base(viewModel, showLogo: true)
    {
        MelteFenDialogView alert = new();
        // End alignment pins the dialog to the bottom of the grid cell it is added to.
        alert.VerticalOptions = LayoutOptions.End;
        // The dialog gets its content from the attached view model, not from bindings set on this
        // page.
        alert.AttachViewModel(viewModel.InvalidEarbudStateNotificationVM);
        TopContainerGrid.Add(alert);

        Container = new BodyTextView(viewModel.BodyTextVM);
    }
}
