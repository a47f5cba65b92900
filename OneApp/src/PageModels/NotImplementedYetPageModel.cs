/*
 * Page model for a placeholder page with a fixed title and description text.
 */
using OneApp.Layouts.Archetypes;

namespace OneApp.PageModels;
public class NotImplementedYetPageModel : FixedArchetypeModel
{
    public NotImplementedYetPageModel()
    {
        PageTitle = "Not implemented";
    }

    public string Desc => "This View is not implemented yet. Try on the other platform";
}
