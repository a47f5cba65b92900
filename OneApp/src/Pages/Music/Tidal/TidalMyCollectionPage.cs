using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL collection list; the list comes from the archetype and page model.
/// </summary>
public class TidalMyCollectionPage : ListArchetype
{
    public TidalMyCollectionPage(TidalMyCollectionPageViewModel model) : base(model)
    {
    }
}
