using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music;

/// <summary>
/// Creates a user playlist; layout and content come from the archetype and page model.
/// </summary>
public class CreateUserPlaylistPage : FixedArchetype
{
    public CreateUserPlaylistPage(CreateUserPlaylistPageViewModel model) : base(model)
    {
    }
}
