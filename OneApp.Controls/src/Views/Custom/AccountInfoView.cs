using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.ViewModels.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Custom;

/// <summary>
/// Account summary at the top of the account menu: the user's initials in a round badge, with the
/// name and e-mail address centred under it. A part the view model leaves empty is hidden.
/// </summary>
public class AccountInfoView : VerticalStackLayout
{
    private const double BadgeSize = 72;

    public AccountInfoView()
    {
        Spacing = 4;
        HorizontalOptions = LayoutOptions.Center;

        var initials = new H2Label { TextColor = RalvinexColors.RalvinexWhite, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
        initials.SetBinding(Label.TextProperty, nameof(AccountInfoViewModel.Initials));
        Children.Add(new Border
        {
            WidthRequest = BadgeSize,
            HeightRequest = BadgeSize,
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle { CornerRadius = BadgeSize / 2 },
            BackgroundColor = RalvinexColors.RalvinexBlack,
            HorizontalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 0, 0, 12),
            Content = initials,
        });

        Children.Add(CreateLabel(new H3Label(), nameof(AccountInfoViewModel.Name)));
        Children.Add(CreateLabel(new B21Label { TextColor = RalvinexColors.MetaGrey }, nameof(AccountInfoViewModel.Email)));
    }

    private static Label CreateLabel(Label label, string path)
    {
        label.HorizontalTextAlignment = TextAlignment.Center;
        label.SetBinding(Label.TextProperty, path);
        label.SetBinding(IsVisibleProperty, path, converter: new CommunityToolkit.Maui.Converters.IsStringNotNullOrEmptyConverter());
        return label;
    }
}
