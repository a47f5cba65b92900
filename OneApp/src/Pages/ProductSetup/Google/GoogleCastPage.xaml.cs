/*
 * Shows a Google Cast setup page by passing its page model to the image-and-text layout base.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Google;

namespace OneApp.Pages.ProductSetup.Google
{
    public class GoogleCastPage : ImageTextArchetype
    {
        public GoogleCastPage(GoogleCastPageModel viewModel) : base(viewModel, true)
        {
        }
    }
}
