using OneApp.Controls.Extensions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes.ExamplesViewModels;

namespace OneApp.Layouts.Archetypes.ExamplesViews;

/// <summary>
/// This class is a usage example only. It shows how "ContentArchetype" should be used.
/// </summary>
public class ContentArchetypeExample : ContentArchetype
{
    /// <summary>
    /// Only the content under the headline is set here; title and footer come from the view model.
    /// </summary>
    public ContentArchetypeExample(ContentArchetypeExampleViewModel model) : base(model)
    {
        // Action cells do not belong here; they go in the action cell archetype, which has a
        // collection view.
        Container = new BodyTextView
        {
            Text = $"Content archetype can contain everything under the headline.",
            MetaText = $"(Except Action cells, these sould be used in “Action cell archetype” which has a collection view for optimization."
        };          
    }
}
