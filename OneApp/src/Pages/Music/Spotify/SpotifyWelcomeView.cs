using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music.Spotify;

namespace OneApp.Pages.Music.Spotify;

/// <summary>
/// Spotify welcome; image and text come from the archetype and page model.
/// </summary>
public class SpotifyWelcomeView : ImageTextArchetype
{
    public SpotifyWelcomeView(SpotifyWelcomeViewModel model) : base(model, true)
    {
    }
}
