/*
 * Defines a welcome page whose content and layout come from its model and the image-and-text base
 * layout.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ConnectedSpeakers;

namespace OneApp.Pages.ConnectedSpeakers
{
    class ConnectedSpeakersWelcomePage : ImageTextArchetype
    {
        /// <summary>
        /// The constructor adds no logic of its own and leaves the work to the base class.
        /// </summary>
        public ConnectedSpeakersWelcomePage(ConnectedSpeakersWelcomePageModel model) : base(model, true)
        {
        }
    }
}
