using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music.Deezer;

/// <summary>
/// Deezer collection list; the list comes from the archetype and page model.
/// </summary>
public class DeezerMyCollectionPage : ListArchetype
{
    public DeezerMyCollectionPage(DeezerMyCollectionPageViewModel model) : base(model)
    {
    }
}
