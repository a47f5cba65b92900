/*
 * Sets up the labels showcase page, and only sets its page title.
 */
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms
{
    public class FormsLabelsViewModel : ContentArchetypeViewModel
    {
        public FormsLabelsViewModel()
        {
            PageTitle = "Labels";
        }
    }
}
