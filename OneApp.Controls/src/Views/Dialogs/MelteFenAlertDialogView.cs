/*
 * Builds an alert dialog card: a rounded, shadowed border holding a vertical stack with a
 * headline, a description and a horizontal row of four buttons. The whole tree is created in the
 * constructor, but its bindings are given only as property names of AppDialogViewModel, so nothing
 * shows real data until AttachViewModel supplies the BindingContext. The description and each
 * button bind their own BindingContext to a sub-view-model of the dialog and then call their
 * SetupBindings, so their inner bindings resolve against that sub-view-model.
 */
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.Strings;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Dialogs;

public class MelteFenAlertDialogView : DialogBaseView
{
    public MelteFenAlertDialogView()
    {
        SetupUI();
    }

    public void AttachViewModel(AppDialogViewModel viewModel)
    {
        // Setting the context here makes every name-based binding made in SetupUI resolve against
        // viewModel, including the bindings on the child controls' BindingContext.
        BindingContext = viewModel;
        ControlBaseBinder.SetupControlBaseBindings(this);
    }

    private void SetupUI()
    {
        Padding = 0;
        // The shadow and zero stroke thickness draw the card's edge with a shadow only, with no
        // visible outline around the 16-radius corners.
        Shadow = new Shadow { Radius = 12.0f, Opacity = 0.07f };
        StrokeThickness = 0;
        StrokeShape = new RoundRectangle { CornerRadius = 16 };
        Margin = SharedDimens.Spacing16;

        // With zero spacing, the vertical gaps come only from the children's top padding: 8 above
        // the description and 24 above the buttons.
        var mainLayout = new StackLayout
        {
            Spacing = 0,
            Padding = SharedDimens.Spacing16
        };
        Content = mainLayout;

        var topFeature = CreateFeatureTop();
        mainLayout.Children.Add(topFeature);

        var notificationLabel = CreateNotificationDescriptionLabel();
        mainLayout.Children.Add(notificationLabel);

        var buttonLayout = CreateButtonGrid();
        mainLayout.Children.Add(buttonLayout);

        // Rest of the setup (bindings, visibility, etc.)
        this.SetBinding(IsVisibleProperty, nameof(AppDialogViewModel.IsVisible));
        // Together with the IsVisible binding above, this lets the view model hide the whole
        // dialog and choose its background colour.
        this.SetBinding(BackgroundColorProperty, nameof(AppDialogViewModel.BackgroundColour));
    }

    private View CreateFeatureTop()
    {
        var gridLayout = new Grid
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand
        };
        var labelH4 = new H4Label
        {
            TextColor = OneApp.Styles.RalvinexColors.RalvinexBlack,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            MaxLines = 0
        };
        gridLayout.Children.Add(labelH4);
        labelH4.SetBinding(Label.TextProperty, nameof(AppDialogViewModel.Headline));

        return gridLayout;
    }

    private View CreateNotificationDescriptionLabel()
    {
        var labelView = new B21Label
        {
            MaxLines = 0,
            HorizontalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Center,
            Padding = new Thickness(0, 8, 0, 0),
        };
        // The label's context becomes DescriptionTextVM rather than the dialog view model, so
        // SetupBindings is called only after this context binding is set.
        labelView.SetBinding(BindingContextProperty, nameof(AppDialogViewModel.DescriptionTextVM));
        labelView.SetupBindings();
        return labelView;
    }

    private View CreateButtonGrid()
    {
        var buttonsLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Padding = new Thickness(0, 24, 0, 0),
            Spacing = 8
        };
        // When HasButtons is false, the whole row is hidden, including its 24-unit top padding.
        buttonsLayout.SetBinding(IsVisibleProperty, nameof(AppDialogViewModel.HasButtons));

        // Buttons are added left to right as secondary, primary, destructive, hero; their zero
        // margins leave the row's Spacing of 8 as the only gap between them.
        var smallSecondaryButton = new SmallSecondaryButton { Margin = new Thickness(0) };
        buttonsLayout.Children.Add(smallSecondaryButton);
        smallSecondaryButton.SetBinding(BindingContextProperty, nameof(AppDialogViewModel.SecondaryButtonViewModel));
        smallSecondaryButton.SetupBindings();

        var buttonPositive = new SmallPrimaryButton { Margin = new Thickness(0) };
        buttonsLayout.Children.Add(buttonPositive);
        buttonPositive.SetBinding(BindingContextProperty, nameof(AppDialogViewModel.PrimaryButtonViewModel));
        buttonPositive.SetupBindings();

        var buttonDestructive = new SmallDestructiveButton { Margin = new Thickness(0) };
        buttonsLayout.Children.Add(buttonDestructive);
        buttonDestructive.SetBinding(BindingContextProperty, nameof(AppDialogViewModel.DestructiveButtonViewModel));
        buttonDestructive.SetupBindings();

        var buttonHero = new SmallHeroButton { Margin = new Thickness(0) };
        buttonsLayout.Children.Add(buttonHero);
        buttonHero.SetBinding(BindingContextProperty, nameof(AppDialogViewModel.HeroButtonViewModel));
        buttonHero.SetupBindings();

        return buttonsLayout;
    }
}
