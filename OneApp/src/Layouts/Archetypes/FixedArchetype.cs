/*
 * Declares a page and its model that pass construction to their archetype base classes and add
 * nothing else.
 */
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.Layouts.Archetypes;

public class FixedArchetype : ArchetypeBase
{
    public FixedArchetype(FixedArchetypeModel model)
        : base(model)
    {
    }
}

public class FixedArchetypeModel : ArchetypeBaseModel
{
    public FixedArchetypeModel() : base()
    {
    }
}
