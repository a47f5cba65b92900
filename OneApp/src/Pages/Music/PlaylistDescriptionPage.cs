using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music;

/// <summary>
/// A playlist's description: its name, creator and description, then its track count and length, from the page model's labels.
/// </summary>
public class PlaylistDescriptionPage : FixedArchetype
{
    public PlaylistDescriptionPage(PlaylistDescriptionPageViewModel model) : base(model)
    {
        LabelBase Bound(LabelBase label, LabelViewModel viewModel)
        {
            label.AttachViewModel(viewModel);
            return label;
        }

        Container = new ScrollView
        {
            Content = new VerticalStackLayout
            {
                Spacing = SharedDimens.Spacing8,
                Padding = new Thickness(SharedDimens.Spacing16),
                Children =
                {
                    Bound(new H2Label { MaxLines = 0 }, model.PlaylistNameTextVM),
                    Bound(new B21Label { MaxLines = 0 }, model.PlaylistByTextVM),
                    Bound(new B21Label { MaxLines = 0 }, model.PlaylistDescriptionTextVM),
                    new HorizontalStackLayout { Spacing = SharedDimens.Spacing8, Children = { Bound(new B21Label(), model.TracksTextVM), Bound(new B21Label(), model.TracksNumberTextVM) } },
                    new HorizontalStackLayout { Spacing = SharedDimens.Spacing8, Children = { Bound(new B21Label(), model.LengthTextVM), Bound(new B21Label(), model.LengthNumberTextVM) } }
                }
            }
        };
    }
}
