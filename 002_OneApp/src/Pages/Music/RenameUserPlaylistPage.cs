using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music;

/// <summary>
/// Renames a user playlist; layout and content come from the archetype and page model.
/// </summary>
public class RenameUserPlaylistPage : FixedArchetype
{
    public RenameUserPlaylistPage(RenameUserPlaylistPageViewModel model) : base(model)
    {
    }
}
