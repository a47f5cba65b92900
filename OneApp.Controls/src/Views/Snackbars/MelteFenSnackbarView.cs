/*
 * Builds the full snackbar card, stacked vertically: a top row with icon and headline, a wrapping
 * description, and a row of up to four buttons. Layout happens in the constructor, and
 * AttachViewModel supplies the AppSnackbarViewModel that the string-path bindings read from. The
 * description and each button get their own binding context from a sub-view-model property, then
 * call SetupBindings so their internal bindings use that sub-model. Card visibility, background
 * colour and whether the button row shows all come from the snackbar view model.
 */
using OneApp.Controls.Effects;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Snackbars;

public class MelteFenSnackbarView : SnackbarBaseView
{
    public MelteFenSnackbarView()
    {
        SetupUI();
    }

    /// <summary>
    /// Child views whose BindingContext is bound to a sub-model property get that sub-model once
    /// this context is set.
    /// </summary>
    public void AttachViewModel(AppSnackbarViewModel viewModel)
    {
        BindingContext = viewModel;
        ControlBaseBinder.SetupControlBaseBindings(this);
    }
    void SetupUI()
    {
        Padding = new Thickness(0);
        Shadow = new Shadow { Radius = 12f, Opacity = 0.07f };
        StrokeThickness = 0;
        StrokeShape = new RoundRectangle { CornerRadius = 16f };
        Margin = Styles.SharedDimens.Spacing16;

        var stack = new StackLayout
        {
            Spacing = 0,
            Padding = Styles.SharedDimens.Spacing16,
        };

        Content = stack;

        var featureTop = CreateFeatureTop();
        stack.Children.Add(featureTop);
        
        var emailDescriptionLabel = CreateNotificationDescriptionLabel();
        stack.Children.Add(emailDescriptionLabel);

        var buttonGrid = CreateButtonGrid();
        stack.Children.Add(buttonGrid);
        
        this.SetBinding(IsVisibleProperty, nameof(IsVisible));
        // Unlike the simple variant, the background is bound rather than fixed, so the view
        // model's BackgroundColour sets the card colour.
        this.SetBinding(BackgroundColorProperty, nameof(AppSnackbarViewModel.BackgroundColour));
    }

    View CreateFeatureTop()
    {
        // A HorizontalStackLayout sizes each child to its content, so the headline does not start
        // at a fixed column offset as in the simple variant. Instead the icon is capped at 32 by
        // 32.
        var horizontalStackLayout = new HorizontalStackLayout()
        {
            Spacing = Styles.SharedDimens.Spacing8
        };

        var icon = new CustomImage { VerticalOptions = LayoutOptions.Center, Aspect = Aspect.AspectFit, MaximumWidthRequest = 32, MaximumHeightRequest = 32 };
        horizontalStackLayout.Add(icon);
        icon.SetBinding(CustomImage.LocalImageProperty, "FeatureIcon");
        icon.SetBinding(CustomImage.FontImageProperty, "FeatureFontIcon");
        // ProductInfo is a third icon source, bound in this variant in addition to the local and
        // font images.
        icon.SetBinding(CustomImage.ProductInfoProperty, "ProductInfo");

        var label = new H4Label
        {
            TextColor = RalvinexColors.RalvinexBlack,
            VerticalOptions = LayoutOptions.Center,
            MaxLines = 0,
        };
        horizontalStackLayout.Add(label);
        label.SetBinding(Label.TextProperty, "Headline");

        return horizontalStackLayout;
    }

    View CreateNotificationDescriptionLabel()
    {
        var emailDescriptionLabel = new B21Label
        {
            MaxLines = 0,
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(0, 8, 0, 0),

        };

        // The label's binding context becomes the view model's DescriptionTextVM. The bindings
        // created by SetupBindings therefore read from that sub-model, not from the snackbar view
        // model.
        emailDescriptionLabel.SetBinding(BindableObject.BindingContextProperty, "DescriptionTextVM");
        emailDescriptionLabel.SetupBindings();
        return emailDescriptionLabel;
    }

    View CreateButtonGrid()
    {
        var buttonHorizontal = new StackLayout()
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.Start,
            Padding = new Thickness(0, 24, 0, 0),
            Spacing = 8,
        };
        // The whole row hides when HasButtons is false. Otherwise its 24 of top padding would
        // leave an empty gap below the description.
        buttonHorizontal.SetBinding(IsVisibleProperty, nameof(AppSnackbarViewModel.HasButtons));

        // All four buttons follow the same pattern: zero margin, added to the row in display order
        // (secondary, primary, destructive, hero), given their own button view model as binding
        // context, then SetupBindings.
        var smallButton = new SmallSecondaryButton()
        {
            Margin = new Thickness(0),
            HorizontalOptions = LayoutOptions.Start,

        };
        buttonHorizontal.Children.Add(smallButton);
        smallButton.SetBinding(BindableObject.BindingContextProperty, "SecondaryButtonViewModel");
        smallButton.SetupBindings();

        var smallMainActionButton = new SmallPrimaryButton()
        {
            Margin = new Thickness(0),
	        HorizontalOptions = LayoutOptions.Start,

        };
        buttonHorizontal.Children.Add(smallMainActionButton);
		smallMainActionButton.SetBinding(BindableObject.BindingContextProperty, "PrimaryButtonViewModel");
		smallMainActionButton.SetupBindings();

        var smallDestructiveButton = new SmallDestructiveButton()
        {
            Margin = new Thickness(0),
	        HorizontalOptions = LayoutOptions.Start,

        };
        buttonHorizontal.Children.Add(smallDestructiveButton);
		smallDestructiveButton.SetBinding(BindableObject.BindingContextProperty, "DestructiveButtonViewModel");
		smallDestructiveButton.SetupBindings();

		var smallHeroButton = new SmallHeroButton()
        {
            Margin = new Thickness(0),
            HorizontalOptions = LayoutOptions.Start,
        };
        buttonHorizontal.Children.Add(smallHeroButton);
		smallHeroButton.SetBinding(BindableObject.BindingContextProperty, "HeroButtonViewModel");
		smallHeroButton.SetupBindings();

        return buttonHorizontal;
    }
}
