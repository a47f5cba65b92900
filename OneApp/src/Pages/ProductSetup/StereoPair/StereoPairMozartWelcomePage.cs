/*
 * Page that passes its stereo pair welcome view model and a true flag to the ImageTextArchetype
 * base constructor, adding no behaviour of its own.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.StereoPair;

namespace OneApp.Pages.ProductSetup.StereoPair
{
    public class StereoPairMozartWelcomePage : ImageTextArchetype
    {
        public StereoPairMozartWelcomePage(StereoPairMozartWelcomeViewModel model) : base(model, true) { }
    }
}
