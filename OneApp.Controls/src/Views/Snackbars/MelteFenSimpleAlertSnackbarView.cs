/*
 * Builds a compact snackbar card with a single row: an icon in a fixed-width first column and a
 * wrapping headline in the rest. The constructor builds the visual tree with no data.
 * AttachViewModel then sets the binding context, so the icon and headline bindings, which name
 * view-model properties as strings, can read from MelteFenSimpleAlertNotificationViewModel. The
 * card's own visibility is bound the same way.
 */
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Snackbars;

/// <summary>
/// Compact notice with only an icon and a headline, without the description or buttons of
/// MelteFenSnackbarView.
/// </summary>
public class MelteFenSimpleAlertSnackbarView : SnackbarBaseView
{
    public MelteFenSimpleAlertSnackbarView()
    {
        SetupUI();
    }
    
    /// <summary>
    /// Call this after construction; until then the string-path bindings set up in SetupUI have no
    /// source to read from.
    /// </summary>
    public void AttachViewModel(MelteFenSimpleAlertNotificationViewModel viewModel)
    {
        BindingContext = viewModel;
        ControlBaseBinder.SetupControlBaseBindings(this);
    }

    void SetupUI()
    {
        Padding = new Thickness(0);
        Shadow = new Shadow { Radius = 12f, Opacity = 0.07f };
        BackgroundColor = RalvinexColors.White;
        StrokeThickness = 0;
        StrokeShape = new RoundRectangle { CornerRadius = Styles.SharedDimens.Spacing16 };
        Margin = Styles.SharedDimens.Spacing16;

        var stack = new StackLayout
        {
            Spacing = 0,
            Padding = Styles.SharedDimens.Spacing16,
        };

        Content = stack;

        var featureTop = CreateFeatureTop();
        stack.Children.Add(featureTop);

        // The path resolves against the binding context, so the view model's IsVisible property
        // drives this card.
        this.SetBinding(IsVisibleProperty, nameof(IsVisible));
    }
    
    View CreateFeatureTop()
    {
        // Despite the variable name, this is a two-column Grid. The icon column has a fixed
        // Spacing32 width, so the headline starts at the same offset whatever the icon's size. The
        // star column takes the remaining width, so a long headline wraps inside it.
        var horizontalStackLayout = new Grid
        {
            ColumnSpacing = Styles.SharedDimens.Spacing8,
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = Styles.SharedDimens.Spacing32 },
                new ColumnDefinition { Width = GridLength.Star },
            },
        };

        var icon = new CustomImage { VerticalOptions = LayoutOptions.Center, Aspect = Aspect.AspectFit };
        horizontalStackLayout.Add(icon, 0, 0);
        // The icon can come from a local image or a font glyph, and both are bound so the view
        // model can supply either one.
        icon.SetBinding(CustomImage.LocalImageProperty, "FeatureIcon");
        icon.SetBinding(CustomImage.FontImageProperty, "FeatureFontIcon");

        var label = new H4Label
        {
            TextColor = RalvinexColors.RalvinexBlack,
            VerticalOptions = LayoutOptions.Center,
            MaxLines = 0,
        };
        horizontalStackLayout.Add(label, 1, 0);
        label.SetBinding(Label.TextProperty, "Headline");

        return horizontalStackLayout;
    }
}
