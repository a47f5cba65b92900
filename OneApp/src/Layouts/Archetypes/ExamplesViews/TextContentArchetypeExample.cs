/*
 * Wraps the image-text archetype as an example view; it adds no behavior and only passes its view
 * model and a fixed true flag to the base constructor.
 */
using OneApp.Layouts.Archetypes.ExamplesViewModels;

namespace OneApp.Layouts.Archetypes.ExamplesViews;

public class TextContentArchetypeExample : ImageTextArchetype
{
    public TextContentArchetypeExample(ImageTextArchetypeExampleViewModel model) : base(model, true)
    {
    }
}
