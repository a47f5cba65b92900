/*
 * Concrete, empty page model that uses every ContentArchetypeBaseModel default.
 */
namespace OneApp.Layouts.Archetypes.Base;

public class ContentArchetypeViewModel : ContentArchetypeBaseModel
{

}
