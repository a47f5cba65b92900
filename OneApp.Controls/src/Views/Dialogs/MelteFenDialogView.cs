/*
 * Builds a rounded, shadowed dialog card in code: a vertical stack holding a headline row with a
 * leading icon, a left-aligned description label and a horizontal row of four small buttons. The
 * constructor builds the whole tree once, and bound values appear only after AttachViewModel sets
 * BindingContext to an AppDialogViewModel. The description label and each button take their own
 * BindingContext from a sub view model of that dialog view model, then call SetupBindings to wire
 * their internal bindings. Card visibility, background colour and button-row visibility are also
 * read from the dialog view model by property name.
 */
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Dialogs;

/// <summary>
/// Dialog card with a leading icon beside the headline and left-aligned text and buttons; otherwise
/// laid out like the alert dialog.
/// </summary>
public class MelteFenDialogView : DialogBaseView
{
    public MelteFenDialogView()
    {
        SetupUI();
    }

    /// <summary>
    /// Call this before showing the dialog; ControlBaseBinder runs second so its bindings resolve
    /// against the view model just assigned.
    /// </summary>
    public void AttachViewModel(AppDialogViewModel viewModel)
    {
        BindingContext = viewModel;
        ControlBaseBinder.SetupControlBaseBindings(this);
    }

    private void SetupUI()
    {
        // The card itself has no padding; the inner spacing of 16 comes from mainLayout's Padding
        // instead.
        Padding = 0;
        Shadow = new Shadow { Radius = 12.0f, Opacity = 0.07f };
        StrokeThickness = 0;
        StrokeShape = new RoundRectangle { CornerRadius = 16 };
        Margin = SharedDimens.Spacing16;

        // Spacing 0 means the only gaps between sections are the top paddings on the description
        // (8) and the button row (24).
        var mainLayout = new StackLayout
        {
            Spacing = 0,
            Padding = SharedDimens.Spacing16
        };
        Content = mainLayout;

        // Children go in as headline row, description, then buttons, which is their top-to-bottom
        // order in the stack.
        var topFeature = CreateFeatureTop();
        mainLayout.Children.Add(topFeature);

        var notificationLabel = CreateNotificationDescriptionLabel();
        mainLayout.Children.Add(notificationLabel);

        var buttonLayout = CreateButtonGrid();
        mainLayout.Children.Add(buttonLayout);

        // Rest of the setup (bindings, visibility, etc.)
        this.SetBinding(IsVisibleProperty, nameof(AppDialogViewModel.IsVisible));
        // These card-level bindings have no source until AttachViewModel sets the context.
        this.SetBinding(BackgroundColorProperty, nameof(AppDialogViewModel.BackgroundColour));
    }

    private View CreateFeatureTop()
    {
        // Fixed 32-wide icon column with the headline taking the remaining width.
        var gridLayout = new Grid
        {
            ColumnSpacing = SharedDimens.Spacing8,
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = 32 },
                new ColumnDefinition { Width = GridLength.Star }
            },
        };

        // Column 0: Leading accessory image (icon)
        var accessory = new CustomImage
        {
            VerticalOptions = LayoutOptions.Center,
            Aspect = Aspect.AspectFit,
        };
        // The grid declares no rows, so both children sit in its single implicit row 0 and are
        // vertically centred against each other.
        gridLayout.Children.Add(accessory);
        Grid.SetColumn(accessory, 0);
        Grid.SetRow(accessory, 0);
        // Icon can come from a local image, a font glyph or product info; whichever the view model
        // supplies is shown.
        accessory.SetBinding(CustomImage.LocalImageProperty, nameof(AppDialogViewModel.FeatureIcon));
        accessory.SetBinding(CustomImage.FontImageProperty, nameof(AppDialogViewModel.FeatureFontIcon));
        accessory.SetBinding(CustomImage.ProductInfoProperty, nameof(AppDialogViewModel.ProductInfo));

        // Column 1: Text label
        var labelH4 = new H4Label
        {
            TextColor = OneApp.Styles.RalvinexColors.RalvinexBlack,
            VerticalOptions = LayoutOptions.Center,
            MaxLines = 0
        };
        gridLayout.Children.Add(labelH4);
        Grid.SetColumn(labelH4, 1);
        Grid.SetRow(labelH4, 0);
        // With MaxLines 0, a long headline wraps within the star column and grows downward beside
        // the fixed-width icon.
        labelH4.SetBinding(Label.TextProperty, nameof(AppDialogViewModel.Headline));

        return gridLayout;
    }

    private View CreateNotificationDescriptionLabel()
    {
        // Start alignment keeps the description flush with the headline rather than centred.
        var labelView = new B21Label
        {
            MaxLines = 0,
            HorizontalOptions = LayoutOptions.Start,
            HorizontalTextAlignment = TextAlignment.Start,
            Padding = new Thickness(0, 8, 0, 0),
        };
        // The label's context is DescriptionTextVM, so the bindings added by SetupBindings resolve
        // against that sub view model rather than the whole dialog.
        labelView.SetBinding(BindingContextProperty, nameof(AppDialogViewModel.DescriptionTextVM));
        labelView.SetupBindings();
        return labelView;
    }

    private View CreateButtonGrid()
    {
        // Start alignment packs the row at the left edge, matching the left-aligned text, instead
        // of stretching it across the card.
        var buttonsLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Padding = new Thickness(0, 24, 0, 0),
            Spacing = 8,
            HorizontalOptions = LayoutOptions.Start
        };
        // Hiding the whole row when HasButtons is false also removes its 24 top padding, so no
        // empty gap remains.
        buttonsLayout.SetBinding(IsVisibleProperty, nameof(AppDialogViewModel.HasButtons));

        // Row order is secondary, primary, destructive, hero; each is shown or hidden through its
        // own bound view model.
        var smallSecondaryButton = new SmallSecondaryButton { Margin = new Thickness(0), HorizontalOptions = LayoutOptions.Start };
        buttonsLayout.Children.Add(smallSecondaryButton);
        smallSecondaryButton.SetBinding(BindingContextProperty, nameof(AppDialogViewModel.SecondaryButtonViewModel));
        smallSecondaryButton.SetupBindings();

        // Each button follows the same steps: add to the row, bind its context to the matching
        // button view model, then call SetupBindings; Start alignment stops each one stretching.
        var buttonPositive = new SmallPrimaryButton { Margin = new Thickness(0), HorizontalOptions = LayoutOptions.Start };
        buttonsLayout.Children.Add(buttonPositive);
        buttonPositive.SetBinding(BindingContextProperty, nameof(AppDialogViewModel.PrimaryButtonViewModel));
        buttonPositive.SetupBindings();

        var buttonDestructive = new SmallDestructiveButton { Margin = new Thickness(0), HorizontalOptions = LayoutOptions.Start };
        buttonsLayout.Children.Add(buttonDestructive);
        buttonDestructive.SetBinding(BindingContextProperty, nameof(AppDialogViewModel.DestructiveButtonViewModel));
        buttonDestructive.SetupBindings();

        var buttonHero = new SmallHeroButton { Margin = new Thickness(0), HorizontalOptions = LayoutOptions.Start };
        buttonsLayout.Children.Add(buttonHero);
        buttonHero.SetBinding(BindingContextProperty, nameof(AppDialogViewModel.HeroButtonViewModel));
        buttonHero.SetupBindings();

        // The row is returned to SetupUI, which adds it last in the stack.
        return buttonsLayout;
    }
}
