/*
 * Builds a square branded card with a play button centred over it, both in the same grid cell. The
 * card's side is worked out once from the display size when the template is built. Each child
 * takes its binding context from a property of the template's context: BrandCardVM for the card
 * and PlayButtonVM for the button.
 */
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Buttons;

namespace OneApp.Views.Media.Templates;

public class MediaCategoryBrandedCardTemplate : Grid
{
    public MediaCategoryBrandedCardTemplate()
    {
        var brandCardView = CreateBrandCard();
        var playButtonView = CreatePlayButton();
        
        Children.Add(brandCardView);
        Children.Add(playButtonView);

        VerticalOptions = LayoutOptions.Start;
    }
    
    private View CreateBrandCard()
    {
        // totalMargin is twice the spacing, so with Spacing16 at 16 it is 32. It is the margin
        // total subtracted from the card size.
        var sideMargin = OneApp.Controls.Styles.SharedDimens.Spacing16;
        var totalMargin = 2 * sideMargin;
        var windowSize = Helpers.MainDisplayHelper.GetDisplaySizeInDp();

        double smallerDimension;
        var platformDevice = DeviceInfo.Idiom;
        // On a tablet the card fits the shorter side: an 800 by 1280 display gives 800 - 32 = 768.
        if (platformDevice == DeviceIdiom.Tablet)
        {
            // use the smaller dimension for a square card
            smallerDimension = Math.Min(windowSize.Width, windowSize.Height) - totalMargin;
        }
        else
        {
            // Other devices take the width minus twice the margin total: a width of 390 gives 390
            // - 64 = 326.
            smallerDimension = windowSize.Width - (totalMargin * 2);
        }
        
        var brandCardView = new BrandCardView
        {
            HeightRequest = smallerDimension,
            WidthRequest = smallerDimension
        };
        brandCardView.SetBinding(BindingContextProperty, "BrandCardVM");

        // These paths resolve against the card's own context, BrandCardVM, so the accessibility
        // command, its parameter and the description (the parameter's Title) all come from it.
        brandCardView.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, new Binding("Command"));
        brandCardView.SetBinding(AccessibilityBehaviour.AndroidCommandParameterProperty, new Binding("CommandParameter"));
        brandCardView.SetBinding(AccessibilityBehaviour.DescriptionProperty, new Binding("CommandParameter.Title"));
        
        return brandCardView;
    }

    private View CreatePlayButton()
    {
        var playButton = new RoundIconButton()
        {
            Margin = 0,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center
        };
        playButton.SetupBindings();
        
        // The button sits in the grid's single cell, centred over the card.
        playButton.SetBinding(BindingContextProperty, "PlayButtonVM");

        return playButton;
    }
}
