using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL artist biography: the artist's name over the biography text, from the page model's labels.
/// </summary>
public class TidalArtistBioPage : ContentArchetype
{
    public TidalArtistBioPage(TidalArtistBioPageViewModel model) : base(model)
    {
        var name = new H2Label { MaxLines = 0 };
        name.AttachViewModel(model.ArtistNameLabelVM);
        var summary = new B21Label { MaxLines = 0 };
        summary.AttachViewModel(model.ArtistSummaryLabelVM);

        Container = new VerticalStackLayout
        {
            Spacing = SharedDimens.Spacing16,
            Padding = new Thickness(SharedDimens.Spacing16),
            Children = { name, summary }
        };
    }
}
