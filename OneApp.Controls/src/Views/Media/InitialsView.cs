using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Media;

/// <summary>
/// Round grey placeholder showing a name's initials where media has no artwork. A size below 0
/// lets the view fill its container.
/// </summary>
public class InitialsView : ContentView
{
    public InitialsView(double size)
    {
        var label = CreateLabel(size);
        label.HorizontalOptions = LayoutOptions.Center;
        label.VerticalOptions = LayoutOptions.Center;
        label.HorizontalTextAlignment = TextAlignment.Center;
        label.SetBinding(BindingContextProperty, nameof(InitialsViewModel.InitialsLabelVM));
        label.SetBinding(Label.TextProperty, nameof(LabelViewModel.Text));

        var border = new Border
        {
            StrokeThickness = 0,
            StrokeShape = new Ellipse(),
            BackgroundColor = RalvinexColors.ActionGrey,
            Content = label
        };

        if (size >= 0)
        {
            border.WidthRequest = size;
            border.HeightRequest = size;
        }

        Content = border;
    }

    protected virtual LabelBase CreateLabel(double size) => new H4Label { TextColor = RalvinexColors.MetaGrey };
}
