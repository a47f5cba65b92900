/*
 * Shows remote-control pairing progress in a centred two-row grid. Row 0, which is 24 high, holds
 * a looping loader and a checkmark image in the same cell. PairSuccessful toggles them in opposite
 * directions, so the loader is visible while pairing and the checkmark once it succeeds. Row 1
 * holds the bound progress text. A bottom Done button, also bound to PairSuccessful, appears only
 * after pairing succeeds.
 */
using MPowerKit.Lottie;

using OneApp.Controls;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Remote;
using OneApp.Pages.Products.Base;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Images;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace OneApp.Pages.Products.Settings.Remote;

public class RemoteControlPairingPage : ImageContentArchetype
{
    private RemoteControlPairingPageModel _pageModel;

    public RemoteControlPairingPage(RemoteControlPairingPageModel pageModel) : base(pageModel, true)
    {
        _pageModel = pageModel;
        InitUIElements();
        InitButton();
    }

    private void InitUIElements()
    {
        Grid collectionLayout = new Grid
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            RowSpacing = 10,
            RowDefinitions =
            {
                new RowDefinition{ Height = 24 },
                new RowDefinition{ Height = GridLength.Auto },
            }
        };


        #region Animation View

        AppAnimationView animationView = new()
        {
            AutoPlay = true,
            HeightRequest = 24,
            WidthRequest = 24,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            RepeatMode = RepeatMode.Reverse,
            AnimationType = LottieAnimationTypes.CircularLoader12,
        };
        // The inverted converter hides the loader exactly when PairSuccessful becomes true, which
        // is when the checkmark below becomes visible. The string path has to match the model
        // property that the button binds to with nameof.
        animationView.SetBinding(IsVisibleProperty, "PairSuccessful", converter: new CommunityToolkit.Maui.Converters.InvertedBoolConverter());
        collectionLayout.Children.Add(animationView);

        #endregion

        #region Success Image View
        // No row is set, so the checkmark goes to row 0 and covers the same spot as the loader.
        CustomImage successImage = new CustomImage
        {
            HeightRequest = 24,
            WidthRequest = 24,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Aspect = Aspect.AspectFit,
            LocalImage = ImageType.CheckmarkCircleHero
        };
        successImage.SetBinding(IsVisibleProperty, "PairSuccessful");

        collectionLayout.Children.Add(successImage);

        #endregion

        #region Label
        B11Label label = new B11Label()
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
        };
        label.SetBinding(Label.TextProperty, nameof(_pageModel.ProgressText));

        // Row 1 is auto-sized, so the label's height follows the length of its text.
        Grid.SetRow(label, 1);
        collectionLayout.Children.Add(label);
        #endregion

        Container = collectionLayout;
    }
    private void InitButton()
    {
        // The command and text are read once at construction, so later replacements on the model
        // are not picked up.
        var saveButton = new HeroButton
        {
            Command = _pageModel.DoneCommand,
            Text = _pageModel.DoneText,
        };
        saveButton.SetBinding(IsVisibleProperty, nameof(_pageModel.PairSuccessful));

        SetBottomContent(saveButton);
    }   
}
