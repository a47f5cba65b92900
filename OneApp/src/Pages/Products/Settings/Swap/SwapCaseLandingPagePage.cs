/*
 * Landing step of the case swap flow. It shows the logo and one body text view driven by the
 * model's BodyTextVM.
 */
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings.Swap.CaseSwap;


namespace OneApp.Pages.Products.Settings.Swap;
public class SwapCaseLandingPagePage : ImageContentArchetype
{
    public SwapCaseLandingPagePage(SwapCaseLandingPageModel model) :
        base(model, showLogo: true)
    {
        Container = new BodyTextView(model.BodyTextVM);
    }
}
