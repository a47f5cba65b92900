/*
 * Pairing step of the earbud swap flow. It shows the logo and a single body text whose content
 * comes from the model's InstructionsLabelVM.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings.Swap.EarbudSwap;

namespace OneApp.Pages.Products.Settings.Swap.EarbudSwap;

public class SwapEarbudPairingPage : ImageContentArchetype
{
    public SwapEarbudPairingPage(SwapEarbudPairingPageViewModel viewModel)
        : base(viewModel, showLogo: true)
    {
        Container = new BodyTextView(viewModel.InstructionsLabelVM);
    }
}
