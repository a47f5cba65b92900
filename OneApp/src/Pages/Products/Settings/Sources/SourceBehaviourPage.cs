/*
 * Puts a body text view, built from the model's BodyTextVM, into the list header, and leaves the
 * rest to ListArchetype.
 */
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Sources;

namespace OneApp.Pages.Products.Settings.Sources;

public class SourceBehaviourPage : ListArchetype
{
    public SourceBehaviourPage(SourceBehaviourPageModel model) : base(model)
    {
        var text = new BodyTextView(model.BodyTextVM);
        AddToHeader(text);
    }
}
