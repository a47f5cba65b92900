/*
 * Page that passes its speaker connection welcome view model and a true flag to the
 * ImageTextArchetype base constructor, adding no behaviour of its own.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.SpeakerConnection;

namespace OneApp.Pages.ProductSetup.SpeakerConnection;

public class SpeakerConnectionWelcomePage : ImageTextArchetype
{
    public SpeakerConnectionWelcomePage(SpeakerConnectionWelcomeViewModel pageModel) : base(pageModel, true) { }
}
