/*
 * Step of the earbud swap flow that recommends an update. It shows the logo and one body text view
 * driven by BodyTextVM; nothing else on the page is set up here.
 */
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings.Swap.EarbudSwap;
using CommunityToolkit.Mvvm.ComponentModel;
using OneApp.Controls.Views.Dialogs;
using Microsoft.Maui.Controls;

namespace OneApp.Pages.Products.Settings.Swap.EarbudSwap;

public class SwapEarbudRecommendUpdatePage : ImageContentArchetype
{
    public SwapEarbudRecommendUpdatePage(SwapEarbudRecommendUpdatePageViewModel viewModel)
         : base(viewModel, showLogo: true)
    {
        Container = new BodyTextView(viewModel.BodyTextVM);
    }
}
